<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		ddlData.DataBind(new[] { new { V = "1", T = "One", C = "Odd" }, new { V = "2", T = "Two", C = "" }, new { V = "3", T = "Three", C = "Odd" } }, "V", "T", "C");
		ddl.ValueChanged.Server += (s, a) => { lbl.Text = ddl.Value + "|" + lb.Value; lb.Items.Add(new TELLAVEL.Turbo.Controls.ListItem { Value = "d", Text = "D" }); lb.Value = "b;d"; ddlData.Value = "3"; };
		cb.ValueChanged.Server += (s, a) => lbl.Text = "cb=" + cb.Value;
		btn.Click.Server += (s, a) => lbl.Text = "cbe=" + cbe.Value;
	}
</script>
<html><head runat="server"></head><body><form runat="server">
<t:Manager runat="server"><Scenarios>
	<t:PostScenario ID="psSelect" runat="server" ValuePostControlIds="ddl,lb" ValueReturnControlIds="lbl"><ReturnControls><t:ControlReference ControlId="lb" Properties="Items" /><t:ControlReference ControlId="ddlData" Properties="Items" /></ReturnControls></t:PostScenario>
	<t:PostScenario ID="psCombo" runat="server" ValuePostControlIds="cb,cbe" ValueReturnControlIds="lbl" />
</Scenarios></t:Manager>
<t:DropDownList ID="ddl" runat="server" ValueChanged-PostScenarioId="psSelect"><Items><t:ListItem Value="a" Text="A" /><t:ListItem Text="G"><Items><t:ListItem Value="g1" Text="G1" /></Items></t:ListItem></Items></t:DropDownList>
<t:DropDownList ID="ddlData" runat="server"><FirstItems><t:ListItem Value="" Text="(none)" /></FirstItems><CategoryFirstItems><t:ListItem Value="" Text="--" /></CategoryFirstItems></t:DropDownList>
<t:ListBox ID="lb" runat="server" Multiple="true" Rows="4"><Items><t:ListItem Value="a" Text="A" /><t:ListItem Value="b" Text="B" /><t:ListItem Value="c" Text="C" /></Items></t:ListBox>
<t:ComboBox ID="cb" runat="server" Editable="false" ValueChanged-PostScenarioId="psCombo"><Items><t:ListItem Value="p" Text="P" /><t:ListItem Value="q" Text="Q" /></Items></t:ComboBox>
<t:ComboBox ID="cbe" runat="server"><Items><t:ListItem Value="1" Text="One" /></Items></t:ComboBox>
<t:Button ID="btn" runat="server" Text="Go" Click-PostScenarioId="psCombo" />
<t:Label ID="lbl" runat="server" />
</form></body></html>
