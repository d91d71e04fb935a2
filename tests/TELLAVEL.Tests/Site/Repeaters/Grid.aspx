<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	// A grid of every column kind, with header and footer options and filters.
	void Page_Init(object sender, EventArgs e)
	{
		var list = new TELLAVEL.Turbo.Controls.ReflectionRepeaterEntries();
		foreach (var n in new[] { "Cherry", "apple", "Banana" }) list.Add(new { Name = n, Ripe = n == "Banana", Code = n.Substring(0, 2) });
		grd.Value.Entries = list;
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Grid ID="grd" runat="server" ShowFilters="true">
		<HeaderOptions CssClass="head" />
		<FooterOptions CssClass="foot" SameRow="true" GridFirst="true" />
		<Footer><td>Total</td></Footer>
		<Columns>
			<t:TextBoxColumn Required="true"><Data Field="Name" /></t:TextBoxColumn>
			<t:CheckBoxColumn ShowFilter="false"><Data Field="Ripe" /></t:CheckBoxColumn>
			<t:HiddenColumn><Data Field="Code" /></t:HiddenColumn>
			<t:ButtonColumn Command="Edit" Text="Edit" />
			<t:LinkButtonColumn Command="Cancel" Text="Cancel" />
			<t:ImageButtonColumn Command="Delete" Src="x.png" />
			<t:TemplateColumn><ViewTemplate><b><t:Label ID="c" runat="server" Data-Field="Code" /></b></ViewTemplate></t:TemplateColumn>
		</Columns>
	</t:Grid>
</form></body></html>
