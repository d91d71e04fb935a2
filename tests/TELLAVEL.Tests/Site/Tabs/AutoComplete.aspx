<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%-- An auto-complete extender whose server handler suggests three words for the typed text. --%>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		ace.GetSuggestions.Server += (s, a) => a.Result.Suggestions = new[] { a.Prefix + "x", a.Prefix + "y", a.Prefix + "z" };
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psSuggest" runat="server" /></Scenarios></t:Manager>
	<t:TextBox ID="txt" runat="server" />
	<t:AutoCompleteExtender ID="ace" runat="server" TargetControlId="txt" CompletionTimeout="100" GetSuggestions-PostScenarioId="psSuggest" />
</form></body></html>
