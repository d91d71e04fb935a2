<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%@ Register TagPrefix="x" TagName="Box" Src="Box.ascx" %>
<%-- A tab container in a user control (its client id is not its unique id): an Ajax post sends its
     active tab, asked of the user control, which hands the property down to it. --%>
<script runat="server">
	void Page_Init(object sender, EventArgs e) { btnPost.Click.Server += (s, a) => lbl.Text = "tab " + uc.Tabs.ActiveTabIndex; }
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios>
		<t:PostScenario ID="psPost" runat="server" ValueReturnControlIds="lbl"><PostControls><t:ControlReference ControlId="uc" Value="false" Properties="ActiveTabIndex" /></PostControls></t:PostScenario>
	</Scenarios></t:Manager>
	<x:Box ID="uc" runat="server" />
	<t:Button ID="btnPost" runat="server" Text="Post" Click-PostScenarioId="psPost" />
	<t:Label ID="lbl" runat="server" />
</form></body></html>
