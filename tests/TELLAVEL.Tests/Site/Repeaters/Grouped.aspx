<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	// Entries grouped by kind, then by colour, two a page.
	void Page_Init(object sender, EventArgs e)
	{
		var entries = new TELLAVEL.Turbo.Controls.ReflectionRepeaterEntries();
		foreach (var n in new[] { "Apple:Fruit:red", "Leek:Veg:green", "Pear:Fruit:green", "Almond:Nut:brown", "Kale:Veg:green" })
			entries.Add(new { Name = n.Split(':')[0], Kind = n.Split(':')[1], Colour = n.Split(':')[2] });
		rep.Value.Entries = entries;
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:GroupedRepeater ID="rep" runat="server">
		<Pager Size="2" />
		<Groupings>
			<t:RepeaterGrouping Expression="Kind"><Header><h3><t:Label ID="k" runat="server" Data-Field="G.Kind" /></h3></Header><Footer><hr/></Footer></t:RepeaterGrouping>
			<t:RepeaterGrouping Expression="Colour"><Header><h4><t:Label ID="c" runat="server" Data-Field="G.Colour" /></h4></Header><Footer><i>;</i></Footer></t:RepeaterGrouping>
		</Groupings>
		<ViewItem><p><t:Label ID="n" runat="server" Data-Field="Name" /></p></ViewItem>
	</t:GroupedRepeater>
</form></body></html>
