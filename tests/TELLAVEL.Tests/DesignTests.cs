/*
 * Checks the design-time support against one page built by Host: the id listers, the converters
 * behind the property grid, and the editors run through an editor service. Each test makes a fresh
 * Host, finds components by type or id, and compares what they list or what an edit returns with
 * expected values. Offered holds what the last editor showed.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using TELLAVEL.DesignExample;
using TELLAVEL.Turbo.Controls;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Win.Utils.Design;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// The design-time classes on the page of example-design's designer host. The editors' dialogs
	/// are Windows Forms: they need an X display (test.sh starts Xvfb).
	/// </summary>
	public class DesignTests
	{
		[Fact]
		public void ListersOfferTheIdsOfTheirKindLocalThenGlobal()
		{
			var host = new Host();
			var from = host.Find<SortPair>();
			// Every lister runs against the same SortPair. Its ids are joined with spaces, so a
			// whole list compares as one string, with its order and duplicates.
			string Ids(BaseControlIdLister lister) => string.Join(" ", lister.GetControlIdList(from));
			// The full list is sorted without regard to case, which puts "Content" between
			// "chkAgree" and "dlp".
			Assert.Equal("box btnSave chkAgree Content dlp grid Initial lblName lnkHome lnkSort popup progress rep txtName upd valAgree valCmp valName", Ids(new ControlIdLister()));
			Assert.Equal("btnSave lnkSort", Ids(new CommandControlIdLister()));
			Assert.Equal("chkAgree grid rep txtName", Ids(new ValueControlIdLister()));
			Assert.Equal("btnSave chkAgree grid lblName lnkHome lnkSort rep txtName", Ids(new ValueDisplayControlIdLister()));
			Assert.Equal("chkAgree txtName", Ids(new FocusableControlIdLister()));
			Assert.Equal("btnSave lnkHome lnkSort", Ids(new SorterControlIdLister()));
			// Local ids come first and global ones after, so an id found both ways, such as "upd",
			// appears twice. A nested id is written after its container with a $.
			Assert.Equal("upd box$updInner upd", Ids(new UpdatePanelIdLister()));
			Assert.Equal("_psEmpty psSave psSave", Ids(new PostScenarioIdLister()));
			Assert.Equal("crgForm crgForm", Ids(new ControlReferenceGroupIdLister()));
			Assert.Equal(new[] { "main", "terms" }, new ValidationGroupLister().GetValidationGroupList(from));
		}

		[Fact]
		public void ConvertersListIdsForControlsAndTheirEventsAndConvertBothWays()
		{
			var host = new Host();
			// The For property is offered the same ids as the focusable lister gives. The Click
			// event's PostScenarioId is offered the scenario lister's list, duplicate included.
			Assert.Equal(new[] { "chkAgree", "txtName" }, host.StandardValues(host.Find<Label>("lblName"), "For"));
			Assert.Equal(new[] { "_psEmpty", "psSave", "psSave" }, host.StandardValues(host.Find<Button>("btnSave").Click, "PostScenarioId"));
			// not on the page yet (just made by a collection editor): no list
			Assert.Null(host.StandardValues(new AssignedClientId(), "ControlId"));

			foreach (var context in new[] { new Context(host, host.Find<Label>("lblName"), "For"), new Context(host, host.Find<PostScenario>("psSave"), "ValidationGroups") })
			{
				var converter = context.PropertyDescriptor.Converter;
				var value = converter.ConvertFrom(context, CultureInfo.InvariantCulture, "main, terms");
				// A string property gives its text back unchanged. An array property splits on the
				// comma and joins without the space, so "main, terms" comes back as "main,terms".
				Assert.Equal(value is string ? "main, terms" : "main,terms", converter.ConvertTo(context, CultureInfo.InvariantCulture, value, typeof(string)));
			}
		}

		[Fact]
		public void EditorsEditThroughTheEditorService()
		{
			var host = new Host();
			Assert.Equal("terms", host.Edit(host.Find<RequiredValidator>("valName"), "Group", host.Pick("terms")));
			Assert.Equal(new[] { "main", "terms" }, host.Offered);
			Assert.Equal(new[] { "box$updInner" }, host.Edit(host.Find<ControlReferenceGroup>("crgForm"), "UpdatePanelIds", host.AddRemove("box$updInner", null)));
			Assert.Equal(new[] { "upd", "box$updInner", "upd" }, host.Offered);
			var ps = host.Find<PostScenario>("psSave");
			// The old group is set first, so one edit both removes "old" and adds "main".
			ps.ValidationGroups = new[] { "old" };
			Assert.Equal(new[] { "main" }, host.Edit(ps, "ValidationGroups", host.AddRemove("main", "old")));
			var reference = host.Find<ControlReference>();
			reference.ControlId = "txtName";
			Assert.Equal(new[] { "ReadOnly" }, host.Edit(reference, "Properties", host.AddRemove("ReadOnly", null), new StringCollectionEditor<PropertiesOptionsProvider>()));

			var mgr = host.Find<Manager>();
			mgr.Includes.Add(new ScriptFileInclude() { Src = "~/old.js" });
			var include = Assert.IsType<ScriptFileInclude>(((IEnumerable)host.Edit(mgr, "Includes", host.AddRemove("ScriptFileInclude", "ScriptFileInclude"))).Cast<object>().Single());
			// The old include was removed and a new one added. A null Src shows that the result
			// holds a fresh item, not the old one.
			Assert.Null(include.Src);
			Assert.IsType<AssignedClientId>(((IEnumerable)host.Edit(mgr, "ClientIds", host.AddRemove("AssignedClientId", null))).Cast<object>().Single());
			Assert.IsType<TemplateColumn>(((IEnumerable)host.Edit(host.Find<Grid>("grid"), "Columns", host.AddRemove("TemplateColumn", null))).Cast<object>().Single());
			// Url is what the dialog answers. The later stylesheet edit leaves its caption first
			// in Offered.
			host.Url = "~/a.js";
			Assert.Equal("~/a.js", host.Edit(include, "Src", null));
			host.Url = "~/a.css";
			Assert.Equal("~/a.css", host.Edit(include, "Src", null, new StylesheetUrlEditor()));
			Assert.Equal("Select stylesheet", host.Offered[0]);

			var button = host.Find<Button>("btnSave");
			// The scenario is picked among the Click event's sub-properties and must land on the
			// button's own Click.
			host.Edit(button, "Click", host.GridPick("PostScenarioId", "psSave"));
			Assert.Equal("psSave", button.Click.PostScenarioId);
		}
	}
}
