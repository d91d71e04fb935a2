<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	// texts with markup from data, in a group and an item: written as text by the server, and by the client when the items come back
	void Page_Init(object sender, EventArgs e)
	{
		var data = new[] { new { V = "1", T = "<i>One</i>", C = "<i>G</i>" } };
		ddl.DataBind(data, "V", "T", "C");
		cbl.DataBind(data, "V", "T", "C");
		cb.DataBind(data, "V", "T", "C");
		btn.Click.Server += (s, a) => { };
	}
</script>
<html><head runat="server"></head><body><form runat="server">
<t:Manager runat="server"><Scenarios><t:PostScenario ID="ps" runat="server"><ReturnControls><t:ControlReference ControlId="ddl" Properties="Items" /><t:ControlReference ControlId="cbl" Properties="Items" /><t:ControlReference ControlId="cb" Properties="Items" /></ReturnControls></t:PostScenario></Scenarios></t:Manager>
<t:DropDownList ID="ddl" runat="server" />
<t:CheckBoxList ID="cbl" runat="server" />
<t:ComboBox ID="cb" runat="server" />
<t:Button ID="btn" runat="server" Text="Go" Click-PostScenarioId="ps" />
</form></body></html>
