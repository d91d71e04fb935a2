using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Holds the TabPanels written inside it: a strip of their tab headers, then the panels, of which
	/// only the active one shows. A click on a header activates its panel on the client; the active
	/// tab's index is a client property, so a scenario that posts it keeps it across posts.
	/// </summary>
	public class TabContainer : BaseComplexControl
	{
		protected static new Properties _clientProperties = Define(TControl._clientProperties, new BasePropertyDefinition[] {
			// Not in the page's initial state: the rendered panels show it, and an update panel that
			// renders the container again would otherwise get the first render's index back.
			new PropertyDefinition<int>("ActiveTabIndex", "A", 0) { IsUsedByClient = false }
		});

		readonly HtmlGenericControl _tabs = new HtmlGenericControl("div"), _panels = new HtmlGenericControl("div");

		public TabContainer()
		{
			// The panels sit in _panels, so that a panel's Parent.Parent is this container.
			_tabs.Attributes["class"] = "tabs";
			Controls.Add(_tabs);
			Controls.Add(_panels);
		}

		public override Properties ClientProperties
		{
			get { return _clientProperties; }
		}

		/// <summary>
		/// The index of the panel that shows.
		/// </summary>
		public int ActiveTabIndex
		{
			get { return GetProperty<int>("ActiveTabIndex"); }
			set { ViewState["ActiveTabIndex"] = value; }
		}

		/// <summary>
		/// The height of every panel, in pixels.
		/// </summary>
		public int? Height
		{
			get { return (int?)ViewState["Height"]; }
			set { ViewState["Height"] = value; }
		}

		List<TabPanel> Panels
		{
			get { return _panels.Controls.OfType<TabPanel>().ToList(); }
		}

		/// <summary>
		/// A disabled panel cannot stay active: the first enabled one becomes active instead.
		/// </summary>
		internal void VerifyActiveTab()
		{
			var panels = Panels;
			if (ActiveTabIndex < panels.Count && panels[ActiveTabIndex].Enabled)
				return;
			ActiveTabIndex = Math.Max(0, panels.FindIndex(p => p.Enabled));
		}

		protected override void AddParsedSubObject(object obj)
		{
			var panel = obj as TabPanel;
			if (panel == null)
				return;
			panel._container = this;
			_tabs.Controls.Add(panel._spanTab);
			_panels.Controls.Add(panel);
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			foreach (var panel in Panels)
			{
				panel._spanTab.Attributes["style"] = panel.Header.Style;
				panel.Header.InstantiateIn(panel._spanTab);
			}
			// Panels disabled in the markup were set before they had their container.
			VerifyActiveTab();
		}

		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
			includes.Add(Script.Element_AddClass);
			includes.Add(Script.Element_RemoveClass);
			includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.TabContainer.js", typeof(TabContainer)));
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			var panels = Panels;
			for (var i = 0; i < panels.Count; i++)
			{
				var tab = panels[i]._spanTab;
				tab.Attributes["onclick"] = TPage.PrepareScript(string.Format("$$(\"{0}\").set_ActiveTabIndex({1});", ClientID, i));
				var css = (panels[i].Header.CssClass + (i == ActiveTabIndex ? " active" : "")).Trim();
				tab.Attributes["class"] = css == "" ? null : css;
				// From Enabled on every request: a pooled page's reset does not give the tab its style back.
				tab.Style[HtmlTextWriterStyle.Display] = panels[i].Enabled ? "inline-block" : "none";
				panels[i].Style[HtmlTextWriterStyle.Display] = i == ActiveTabIndex ? null : "none";
			}
			base.RenderContents(writer);
		}
	}
}
