<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		ace.GetSuggestions.Server += (s, a) => a.Result.Suggestions = new[] { a.Prefix + "1", a.Prefix + "2" };
		var entries = new TELLAVEL.Turbo.Controls.ReflectionRepeaterEntries();
		foreach (var n in new[] { "Apple:Fruit", "Leek:Veg", "Pear:Fruit" })
			entries.Add(new { Name = n.Split(':')[0], Kind = n.Split(':')[1] });
		rep.Value.Entries = entries;
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psCheck" runat="server" ValuePostControlIds="cap" ValueReturnControlIds="cap" /><t:PostScenario ID="psSuggest" runat="server" /></Scenarios></t:Manager>
	<t:Captcha ID="cap" runat="server"><Settings KeyLength="4" /></t:Captcha>
	<t:Button ID="btnCheck" runat="server" Text="Check" Click-PostScenarioId="psCheck" />
	<t:ModalPopupPanel ID="pop" runat="server" Title="Hi" OpenControlIds="btnOpen" OkControlIds="btnOk"><t:Button ID="btnOk" runat="server" Text="OK" /></t:ModalPopupPanel>
	<t:Button ID="btnOpen" runat="server" Text="Open" />
	<t:TextBox ID="txt" runat="server" />
	<t:AutoCompleteExtender ID="ace" runat="server" TargetControlId="txt" GetSuggestions-PostScenarioId="psSuggest" />
	<t:GroupedRepeater ID="rep" runat="server">
		<Groupings><t:RepeaterGrouping Expression="Kind"><Header><h3><t:Label ID="k" runat="server" Data-Field="G.Kind" /></h3></Header><Footer><hr/></Footer></t:RepeaterGrouping></Groupings>
		<ViewItem><p><t:Label ID="n" runat="server" Data-Field="Name" /></p></ViewItem>
	</t:GroupedRepeater>
</form></body></html>
