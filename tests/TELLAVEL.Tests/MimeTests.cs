/*
 * Checks the two-way lookups of ExtensionMIMEMap: extension to MIME type, and MIME type back to an
 * extension. Unknown keys, or keys in a different case, throw KeyNotFoundException instead of
 * giving a fallback.
 */
using System.Collections.Generic;
using TELLAVEL.DotNetUtils;
using Xunit;

public class MimeTests
{
	[Fact]
	public void GetMimeAndExtension_KnownTypes()
	{
		Assert.Equal("text/css", ExtensionMIMEMap.GetMime("css"));
		Assert.Equal("application/x-javascript", ExtensionMIMEMap.GetMime("js"));
		Assert.Equal("image/jpeg", ExtensionMIMEMap.GetMime("jpg"));
		Assert.Equal("png", ExtensionMIMEMap.GetExtension("image/png"));
		// the later line wins for a repeated MIME type
		Assert.Equal("htm", ExtensionMIMEMap.GetExtension("text/html"));
		// jpg maps forward to image/jpeg, yet image/jpeg maps back to jpeg, so the two lookups are
		// not inverses.
		Assert.Equal("jpeg", ExtensionMIMEMap.GetExtension("image/jpeg"));
	}

	[Fact]
	public void Unknown_ThrowsKeyNotFound_LookupIsCaseSensitive()
	{
		Assert.Throws<KeyNotFoundException>(() => ExtensionMIMEMap.GetMime("xyz"));
		Assert.Throws<KeyNotFoundException>(() => ExtensionMIMEMap.GetMime("CSS"));
		Assert.Throws<KeyNotFoundException>(() => ExtensionMIMEMap.GetExtension("x/y"));
	}
}
