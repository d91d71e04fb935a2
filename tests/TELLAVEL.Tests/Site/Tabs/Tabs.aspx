<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%-- Tab panels in a tab container: a Page-mode post that keeps the active tab, and one that disables the second panel and updates the container. --%>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnPost.Click.Server += (s, a) => { };
		btnDisable.Click.Server += (s, a) => p2.Enabled = false;
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios>
		<t:PostScenario ID="psPost" runat="server" PostMode="Page"><PostControls><t:ControlReference ControlId="tc" Value="false" Properties="ActiveTabIndex" /></PostControls></t:PostScenario>
		<t:PostScenario ID="psDisable" runat="server" UpdatePanelIds="up"><PostControls><t:ControlReference ControlId="tc" Value="false" Properties="ActiveTabIndex" /></PostControls></t:PostScenario>
	</Scenarios></t:Manager>
	<t:UpdatePanel ID="up" runat="server">
		<t:TabContainer ID="tc" runat="server" Height="50">
			<t:TabPanel ID="p1" runat="server" Header-Text="One">first</t:TabPanel>
			<t:TabPanel ID="p2" runat="server" Header-Text="Two">second</t:TabPanel>
			<t:TabPanel ID="p3" runat="server" Header-Text="Three">third</t:TabPanel>
		</t:TabContainer>
	</t:UpdatePanel>
	<t:Button ID="btnPost" runat="server" Text="Post" Click-PostScenarioId="psPost" />
	<t:Button ID="btnDisable" runat="server" Text="Disable" Click-PostScenarioId="psDisable" />
</form></body></html>
