<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e) { btn.Click.Server += (s, a) => lbl.Text = "Posted " + txt.Value; }
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="ps" runat="server" ValuePostControlIds="txt" ValueReturnControlIds="lbl" Posted-Client="window.posts = (window.posts || 0) + 1" /></Scenarios></t:Manager>
	<t:TextBox ID="txt" runat="server" />
	<t:RegexValidator ID="rx" runat="server" ValidatedControlId="txt" Regex="^\d{3}$" InlineMessage="Three digits" />
	<t:Button ID="btn" runat="server" Text="Post" Click-PostScenarioId="ps" />
	<t:Label ID="lbl" runat="server" />
</form></body></html>
