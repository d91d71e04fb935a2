using Xunit;
public class Smoke { [Fact] public void Runs() { Assert.Equal("text/css", TELLAVEL.DotNetUtils.ExtensionMIMEMap.GetMime("css")); } }
