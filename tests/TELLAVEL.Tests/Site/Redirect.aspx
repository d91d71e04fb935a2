<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnGo.Click.Server += (s, a) => Response.Redirect("Default.aspx");
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psGo" runat="server" /></Scenarios></t:Manager>
	<t:Button ID="btnGo" runat="server" Text="Go" Click-PostScenarioId="psGo" />
</form></body></html>
