<%@ Control Language="C#" Inherits="TELLAVEL.Turbo.Controls.BaseUserControl" %>
<%@ Implements Interface="TELLAVEL.Turbo.Controls.IValueControlContainer" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="TELLAVEL.Turbo.Controls" %>
<%-- A user control that hands the properties posted for it down to its tab container. --%>
<script runat="server">
	List<ControlReference> _children;
	public TabContainer Tabs { get { return tc; } }
	public List<ControlReference> ValueChildren { get { return new List<ControlReference>(); } }
	public List<ControlReference> PropertiesChildren { get { return _children ?? (_children = new List<ControlReference> { new ControlReference(tc) { Value = false } }); } }
	public TControl Focusable { get { return null; } }
	public TControl Validatable { get { return null; } }
	public List<TControl> RequiredValidationFields { get { return new List<TControl>(); } }
</script>
<t:TabContainer ID="tc" runat="server" Height="50">
	<t:TabPanel ID="p1" runat="server" Header-Text="One">first</t:TabPanel>
	<t:TabPanel ID="p2" runat="server" Header-Text="Two">second</t:TabPanel>
</t:TabContainer>
