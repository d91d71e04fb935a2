<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%@ Register TagPrefix="x" TagName="City" Src="City.ascx" %>
<%-- An entity control in a user control: a Page-mode post sends its value, which the server resolves to the entity. --%>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnPost.Click.Server += (s, a) => lbl.Text = "City: " + uc.Value.Name;
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psPost" runat="server" PostMode="Page" ValuePostControlIds="uc$city" /></Scenarios></t:Manager>
	<x:City ID="uc" runat="server" />
	<t:Button ID="btnPost" runat="server" Text="Post" Click-PostScenarioId="psPost" />
	<t:Label ID="lbl" runat="server" />
</form></body></html>
