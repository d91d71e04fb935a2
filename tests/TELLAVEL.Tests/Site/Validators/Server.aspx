<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	static int runs;
	void Page_Init(object sender, EventArgs e) { btn.Click.Server += (s, a) => lbl.Text = "Runs " + (++runs); }
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="ps" runat="server" ValuePostControlIds="txt,txt2" ValueReturnControlIds="lbl" /></Scenarios></t:Manager>
	<t:TextBox ID="txt" runat="server" /><t:RequiredValidator ID="rv" runat="server" ValidatedControlId="txt" />
	<t:TextBox ID="txt2" runat="server" /><t:RequiredValidator ID="rv2" runat="server" ValidatedControlId="txt2" />
	<t:Button ID="btn" runat="server" Text="Post" Click-PostScenarioId="ps" />
	<t:Label ID="lbl" runat="server" />
</form></body></html>
