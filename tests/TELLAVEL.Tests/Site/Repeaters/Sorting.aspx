<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	// All entries given: the client sorts and filters them, keeping both in the hash.
	void Page_Init(object sender, EventArgs e)
	{
		var list = new TELLAVEL.Turbo.Controls.ReflectionRepeaterEntries();
		foreach (var n in new[] { "Cherry", "Apple", "Banana", "Date" })
			list.Add(new { Name = n, No = n.Length });
		rep.Value.Entries = list;
		txt.ValueChanged.Client = rep.GetFilterScript("Name", TELLAVEL.Turbo.Controls.RepeaterFilterOperator.Contains, true);
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:TextBox ID="txt" runat="server" />
	<t:Repeater ID="rep" runat="server" SortExpressionUrlParam="s" SortDirectionUrlParam="d" FiltersUrlParam="f" PageUrlParam="p">
		<Pager Size="3" />
		<Sorts><t:SortPair Expression="Name" SortControlIds="lnkName" /><t:SortPair Expression="No" SortControlIds="btnNo" /></Sorts>
		<Header><t:Link ID="lnkName" runat="server" Text="Name" /> <t:LinkButton ID="btnNo" runat="server" Text="No" /><div ItemsContainer></Header>
		<Footer></div></Footer>
		<ViewItem><p><t:Label ID="n" runat="server" Data-Field="Name" /> <t:Label ID="no" runat="server" Data-Field="No" /></p></ViewItem>
	</t:Repeater>
</form></body></html>
