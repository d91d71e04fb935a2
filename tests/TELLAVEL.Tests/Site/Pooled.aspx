<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnAdd.Click.Server += (s, a) => ddl.Items.Add(new TELLAVEL.Turbo.Controls.ListItem { Text = "Added", Value = "2" });
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psAdd" runat="server" /></Scenarios></t:Manager>
	<t:DropDownList ID="ddl" runat="server"><Items><t:ListItem Text="First" Value="1" /></Items></t:DropDownList>
	<t:Button ID="btnAdd" runat="server" Text="Add" Click-PostScenarioId="psAdd" />
</form></body></html>
