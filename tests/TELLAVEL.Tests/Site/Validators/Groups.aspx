<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnA.Click.Server += (s, a) => lbl.Text = "A " + txtA.Value;
		btnOff.Click.Server += (s, a) => lbl.Text = "Off";
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios>
		<t:PostScenario ID="psA" runat="server" ValidationGroups="a" ValuePostControlIds="txtA,txtB" ValueReturnControlIds="lbl" />
		<t:PostScenario ID="psOff" runat="server" CausesValidation="false" ValuePostControlIds="txtA,txtB" ValueReturnControlIds="lbl" />
	</Scenarios></t:Manager>
	<t:TextBox ID="txtA" runat="server" /><t:RequiredValidator ID="rvA" runat="server" ValidatedControlId="txtA" Group="a" />
	<t:TextBox ID="txtB" runat="server" /><t:RequiredValidator ID="rvB" runat="server" ValidatedControlId="txtB" Group="b" />
	<t:Button ID="btnA" runat="server" Text="A" Click-PostScenarioId="psA" />
	<t:Button ID="btnOff" runat="server" Text="Off" Click-PostScenarioId="psOff" />
	<t:Label ID="lbl" runat="server" />
</form></body></html>
