<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		// adds an item named after the posted value, and checks it
		cbl.ValueChanged.Server += (s, a) => { cbl.Items.Add(new TELLAVEL.Turbo.Controls.ListItem { Text = cbl.Value, Value = "n" + cbl.Items.Count }); cbl.Value += ",n" + (cbl.Items.Count - 1); };
	}
</script>
<html><head runat="server"></head><body><form runat="server">
<t:Manager runat="server"><Scenarios><t:PostScenario ID="ps" runat="server" ValuePostControlIds="cbl"><ReturnControls><t:ControlReference ControlId="cbl" Properties="Items" /></ReturnControls></t:PostScenario></Scenarios></t:Manager>
<t:CheckBoxList ID="cbl" runat="server" RepeatDirection="Vertical" ValueChanged-PostScenarioId="ps"><Items><t:ListItem Value="x" Text="X" /><t:ListItem Value="y" Text="Y" /></Items></t:CheckBoxList>
</form></body></html>
