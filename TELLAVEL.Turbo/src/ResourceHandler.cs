using System;
using System.IO;
using System.Web;
using System.Reflection;
using TELLAVEL.Turbo.Controls;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Responds to TurboResource.axd.
	/// </summary>
	public class ResourceHandler : IHttpHandler
	{
		// UTF8 BOM
		private static readonly byte[] _UTF8BOM = new byte[] {0xEF, 0xBB, 0xBF};

		#region IHttpHandler Members

		/// <summary>
		/// Gets a value indicating whether another request can use this instance of <see cref="IHttpHandler"/>.
		/// </summary>
		public bool IsReusable
		{get {return true;}}

		/// <summary>
		/// Enables processing of HTTP Web requests on this handler.
		/// </summary>
		public void ProcessRequest(HttpContext context)
		{
			// With debugging on, an expiry in the past stops caching, so edited resources are
			// fetched again.
			if (context.IsDebuggingEnabled)
				context.Response.Cache.SetExpires(DateTime.Now.AddDays(-1));

			// A "k" key takes precedence over "r"; with neither one the request fails.
			if (!string.IsNullOrEmpty(context.Request["k"]))
			{
				ProcessRequest_Key(context, context.Request["k"]);
			}
			else if (!string.IsNullOrEmpty(context.Request["r"]))
			{
				ProcessRequest_Resource(context, context.Request["r"]);
			}
			else
				throw new InvalidOperationException("Invalid request.");

			// End stops further pipeline output after the resource is written, and raises
			// ThreadAbortException as part of doing so.
			context.Response.End();
		}

		#endregion

		#region Processing

		/// <summary>
		/// Processes content.
		/// </summary>
		private void ProcessRequest_Key(HttpContext context, string keyString)
		{
			// Parse key
			long key;
			// The key must parse as a long; anything else is rejected before the cache is
			// searched.
			if (!long.TryParse(keyString, out key))
				throw new InvalidOperationException("The specified key is not valid.");

			// Get content.
			CombinedContent cc;
			// Only keys already in CombinedContent's cache can be served, so an unknown or expired
			// key is an error.
			if (!CombinedContent.CachedContent.TryGetValue(key, out cc))
				throw new InvalidOperationException("The specified key wasn't found.");

			// Set type
			if (!string.IsNullOrEmpty(cc.ContentType))
				context.Response.ContentType = cc.ContentType;

			// Write text
			context.Response.Write(cc.Text);
		}

		/// <summary>
		/// Processes resource.
		/// </summary>
		private void ProcessRequest_Resource(HttpContext context, string resource)
		{
			// Get Mime type string.
			string mimeType = ExtensionMIMEMap.GetMime(Path.GetExtension(resource).ToLower().Substring(1));

			// Build cache key.
			string cacheKey = "TELLAVEL.Turbo.ResourceHandler." + resource;

			// Result
			string textResult = null;
			byte[] binaryResult = null;

			// If not cached.
			object cached = HttpContext.Current.Cache[cacheKey];
			if (cached == null)
			{
				// Load resource.
				foreach (Assembly asm in new[] { typeof(ResourceHandler).Assembly })
				{
					// Only this library's own resources are served, not those of other loaded
					// assemblies.
					try
					{
						Stream stream = asm.GetManifestResourceStream(resource);
						if (stream != null)
						{
							// Get stream contents.
							if (mimeType.StartsWith("text/") || (mimeType.Contains("javascript")))
								textResult = BaseResourceInclude.GetTextFromStream(stream);
							else
							{
								binaryResult = new byte[stream.Length];
								// A single Read is assumed to fill the whole buffer.
								stream.Read(binaryResult, 0, binaryResult.Length);
							}

							// Close stream.
							stream.Close();

							break;
						}
					}
					catch
					{
					}
				}

				// Check if resource load succeedede.
				if ((textResult == null) && (binaryResult == null))
					throw new InvalidOperationException("Resource '" + resource + "' failed to load.");

				// If text, we need to post-process it to include resources properly.
				if (textResult != null)
				{
					// Only .js and .css text is post-processed; other text types are cached as
					// read.
					switch (Path.GetExtension(resource).ToLower())
					{
						case ".js":
							{
								// Resolve sub-resources
								textResult = new ScriptResourceInclude(resource, null).ResolveResourceReferences(textResult);

								// Obffuscate
								textResult = new JSObfuscator().Obfuscate(textResult, false);

								break;
							}
						case ".css":
							{
								// Resolve sub-resources
								textResult = new StyleResourceInclude(resource, null).ResolveResourceReferences(textResult);

								// Obffuscate
								textResult = new CSSObfuscator(new JSObfuscator()).Obfuscate(textResult, false);

								break;
							}
					}
				}

				// Cache.
				if (textResult != null)
					HttpContext.Current.Cache[cacheKey] = textResult;
				else
					HttpContext.Current.Cache[cacheKey] = binaryResult;
			}

			// Obtain the cached value, read once, or keep the one just loaded.
			if (cached != null)
			{
				textResult = cached as string;
				binaryResult = cached as byte[];
			}

			// Set mime-type
			context.Response.ContentType = mimeType;
			// Script and text responses declare utf-8 to match the text written.
			if (mimeType.StartsWith("text/") || (mimeType.Contains("javascript")))
				context.Response.ContentType += "; charset=utf-8";

			// Render.
			if (textResult != null)
			{
				context.Response.Write(textResult);
			}
			else
				context.Response.OutputStream.Write(binaryResult, 0, binaryResult.Length);
		}

		#endregion
	}
}
