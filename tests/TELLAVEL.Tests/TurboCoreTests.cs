/*
 * Unit tests for the Turbo core: how include collections order scripts and their dependencies, how
 * resource and script URLs are written, how converters turn attribute text into lists, how a
 * reference clones, and how value types survive a JSON round trip. Tests that need ASP.NET state
 * set HttpContext.Current to a fake context and clear it in a finally block, so a failed assertion
 * does not leave the context set for later tests. RoundTrip writes a value with JsonWriter into a
 * string, reads it back with JsonReader into a new instance, and returns that instance for
 * comparison.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using TELLAVEL.JSON;
using TELLAVEL.Turbo;
using TELLAVEL.Turbo.Controls;
using Xunit;

namespace TELLAVEL.Tests
{
	public class TurboCoreTests
	{
		/// <summary>
		/// Strips the shared resource prefix so the expected lists stay short; the cast fails with
		/// InvalidCastException if the collection holds any include that is not a
		/// ScriptResourceInclude.
		/// </summary>
		static string[] Resources(IncludeCollection c) => c.Cast<ScriptResourceInclude>().Select(i => i.Resource.Replace("TELLAVEL.Turbo.Res.JS.", "")).ToArray();

		[Fact]
		public void IncludesComeAfterTheirDependenciesOnceEach()
		{
			// The include code runs with a current context; this one has an empty request file
			// name and a response that discards output.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
			try
			{
				var includes = new IncludeCollection();
				includes.Add(Script.FieldBinding);
				includes.Add(Script.PropertyBinding);
				// Shared dependencies such as General.Namespace.js are listed once although both
				// bindings need them, and each dependency comes before what uses it;
				// Turbo.PropertyBinding.js precedes Turbo.FieldBinding.js even though FieldBinding
				// was added first.
				Assert.Equal(new[] { "General.Namespace.js", "Enums.DataDirection.js", "Enums.DataType.js", "General.Extensions.String.IsNullOrEmpty.js",
					"General.Json.IJsonSerializable.js", "General.Extensions.Function.InheritanceCommon.js", "General.Extensions.Function.GetName.js",
					"General.Extensions.Function.Inherit.js", "General.Extensions.Function.IsInherit.js", "General.Json.BaseJsonSerializable.js",
					"General.Json.IJsonDeserializable.js", "General.Json.BaseJsonDeserializable.js", "Turbo.BaseBinding.js", "Turbo.PropertyBinding.js",
					"Turbo.FieldBinding.js" }, Resources(includes));

				// optional dependencies that the page has too are moved before the include that may use them
				includes = new IncludeCollection();
				includes.Add(Script.JsonCompatibleCollection);
				includes.Add(Script.Array_Remove);
				// The collection's key/value view maps each include to its optional dependencies;
				// Single asserts that exactly one such entry exists here.
				var optional = ((IEnumerable<KeyValuePair<BaseInclude, IEnumerable<BaseInclude>>>)includes).Single();
				// Only optional dependencies already in the collection are moved;
				// EnsureIncludeOrder(i, key) places i ahead of the include that may use it.
				foreach (var i in optional.Value.Where(includes.Contains))
					includes.EnsureIncludeOrder(i, optional.Key);
				// JsonCompatibleCollection was added first but now comes last, after Array.Remove
				// and the IndexOf script that Array.Remove needs.
				Assert.Equal(new[] { "General.Extensions.Array.IndexOf.js", "General.Extensions.Array.Remove.js", "General.Json.JsonCompatibleCollection.js" }, Resources(includes));
			}
			finally { HttpContext.Current = null; }
		}

		[Fact]
		public void IncludesWriteResolvedUrls()
		{
			// The handler is a TPage with OptimizeScripts on, so GetClientUrl below takes the
			// optimized path relative to ~/a.aspx.
			HttpContext.Current = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("", "", TextWriter.Null)) { Handler = new TPage { OptimizeScripts = true, AppRelativeVirtualPath = "~/a.aspx" } };
			try
			{
				// a quoted url with spaces inside its parentheses
				var resolve = typeof(BaseResourceInclude).GetMethod("ResolveResourceReferences", BindingFlags.Instance | BindingFlags.NonPublic);
				// The relative x.png resolves against the stylesheet's resource folder:
				// TELLAVEL.Turbo.Res.CSS. plus x.png. The quotes and the spaces inside the
				// parentheses are kept.
				Assert.Equal("a { background: url( '/TurboResource.axd?r=TELLAVEL.Turbo.Res.CSS.x.png' ); }",
					resolve.Invoke(new StyleResourceInclude("TELLAVEL.Turbo.Res.CSS.Captcha.css", null), new object[] { "a { background: url( 'x.png' ); }" }));
				// an optimized script file: the handler's URL resolved, the file's name encoded
				File.WriteAllText(Path.Combine((string)System.AppDomain.CurrentDomain.GetData(".appPath"), "a b.js"), "var a = 1;");
				// k may be negative, so the pattern allows a minus sign. UrlEncode turns the space
				// into a plus sign, which is a regex metacharacter, so the encoded name is escaped
				// before matching.
				Assert.Matches(@"^/TurboResource\.axd\?k=-?\d+&filename=" + Regex.Escape(HttpUtility.UrlEncode("~/a b.js")) + "$",
					new ScriptFileInclude { Src = "~/a b.js", Optimize = true }.GetClientUrl());
			}
			finally { HttpContext.Current = null; }
		}

		[Fact]
		public void ConvertersTurnAttributeTextIntoListsAndBack()
		{
			var converter = new MultiStringConverter();
			// Items are trimmed and the empty entry between the two commas is dropped.
			var list = (List<string>)converter.ConvertFromInvariantString("a, b,,c");
			Assert.Equal(new[] { "a", "b", "c" }, list);
			// Joining back uses bare commas with no spaces.
			Assert.Equal("a,b,c", converter.ConvertToInvariantString(list));
			// Invoking the InstanceDescriptor must rebuild a list equal to the original.
			var descriptor = (System.ComponentModel.Design.Serialization.InstanceDescriptor)converter.ConvertTo(list, typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor));
			Assert.Equal(list, descriptor.Invoke());

			var value = new MultiPartValue { Value = "a; b|c d" };
			// Semicolons, pipes and spaces all split the value, and empty pieces are dropped: "a;
			// b|c d" gives four items.
			Assert.Equal(new[] { "a", "b", "c", "d" }, value.ValueList);
			// ValueList is live: removing "b" rewrites Value, joined with commas.
			value.ValueList.Remove("b");
			Assert.Equal("a,c,d", value.Value);
		}

		[Fact]
		public void AReferenceClonesAsItsOwnKind()
		{
			// The cast checks that Clone returns a GlobalControlReference rather than a base
			// reference type; ControlId and Value must both be copied.
			var clone = (GlobalControlReference)new GlobalControlReference { ControlId = "txt", Value = false }.Clone();
			Assert.Equal(new object[] { "txt", false }, new object[] { clone.ControlId, clone.Value });
		}

		/// <summary>
		/// The new() constraint lets the result be built empty and then filled by Deserialize.
		/// </summary>
		static T RoundTrip<T>(T value) where T : IJsonCompatible, new()
		{
			var sb = new StringBuilder();
			value.Serialize(new JsonWriter(sb));
			var reader = new JsonReader(new StringReader(sb.ToString()));
			// Read moves the reader onto the first token before Deserialize receives it.
			reader.Read();
			var result = new T();
			result.Deserialize(reader);
			return result;
		}

		[Fact]
		public void ValueTypesRoundTripThroughJson()
		{
			// The round trips run with a TPage as the context's handler.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null)) { Handler = new TPage() };
			try { ValueTypesRoundTrip(); }
			finally { HttpContext.Current = null; }
		}

		static void ValueTypesRoundTrip()
		{
			var item = new ListItem { Text = "One", Value = "1", Enabled = false, CssClass = "c" };
			item.Attributes["data-x"] = "y";
			item.Items.Add(new ListItem { Text = "Sub", Value = "1.1" });
			var li = RoundTrip(item);
			// Attributes and nested Items must survive the round trip along with the plain fields.
			Assert.Equal(new object[] { "One", "1", false, "c", "y", "Sub", "1.1" }, new object[] { li.Text, li.Value, li.Enabled, li.CssClass, li.Attributes["data-x"], li.Items[0].Text, li.Items[0].Value });

			var binding = new FieldBinding { Field = "Name", Format = "{0:d}", BindingType = ValidationDataType.Date, StoringType = ValidationDataType.Integer };
			binding.Properties.Add(new PropertyBinding { Field = "Title", PropertyName = "Text" });
			var fb = RoundTrip(binding);
			// Both enum fields keep their values, and the nested PropertyBinding list is restored.
			Assert.Equal(new object[] { "Name", "{0:d}", ValidationDataType.Date, ValidationDataType.Integer, "Title", "Text" }, new object[] { fb.Field, fb.Format, fb.BindingType, fb.StoringType, fb.Properties[0].Field, fb.Properties[0].PropertyName });

			var pager = new PagerSettings { Size = 25, ButtonCount = 5 };
			// Next is a nested settings object; its Text must survive the round trip as well.
			pager.Next.Text = "more";
			var ps = RoundTrip(pager);
			Assert.Equal(new object[] { 25, 5, "more" }, new object[] { ps.Size, ps.ButtonCount, ps.Next.Text });
		}
	}
}
