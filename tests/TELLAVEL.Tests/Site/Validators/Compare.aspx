<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e) { btn.Click.Server += (s, a) => lbl.Text = "Posted " + age.Value; }
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="ps" runat="server" ValuePostControlIds="pw,pw2,age" ValueReturnControlIds="lbl" Posted-Client="window.posts = (window.posts || 0) + 1" /></Scenarios></t:Manager>
	<t:TextBox ID="pw" runat="server" /><t:TextBox ID="pw2" runat="server" />
	<t:CompareValidator ID="cvMatch" runat="server" ValidatedControlId="pw2" ComparisonControl1Id="pw" MainValueUsage="FirstControl" InlineMessage="Different" />
	<t:TextBox ID="age" runat="server" />
	<t:CompareValidator ID="cvAge" runat="server" ValidatedControlId="age" Type="Integer" Operator="GreaterThanEqual" ComparisonValue1="18" Display="Dynamic" InlineMessage="18+" />
	<t:Button ID="btn" runat="server" Text="Post" Click-PostScenarioId="ps" />
	<t:Label ID="lbl" runat="server" />
</form></body></html>
