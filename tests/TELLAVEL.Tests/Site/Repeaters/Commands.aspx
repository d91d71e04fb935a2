<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	// Command columns and an item's own button; the server handlers show what reached them.
	public class Fruit { public string Name { get; set; } public bool Ripe { get; set; } public int Weight { get; set; } }
	void Page_Init(object sender, EventArgs e)
	{
		var list = new TELLAVEL.Turbo.Controls.ReflectionRepeaterEntries();
		foreach (var n in new[] { "Apple", "Banana" }) list.Add(new Fruit { Name = n, Weight = n.Length });
		grd.Value.Entries = list;
		grd.CreateEntry += (s, a) => a.Entry = new Fruit();
		grd.Command.Server += (s, a) => lbl.Text = a.Command + " " + a.Argument;
		grd.ItemUpdated.Server += (s, a) => lbl.Text = "Updated " + ((Fruit)a.Entry).Name + " " + ((Fruit)a.Entry).Ripe + " " + ((Fruit)a.Entry).Weight;
		grd.ItemDeleted.Server += (s, a) => lbl.Text = "Deleted " + ((Fruit)a.Entry).Name;
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="ps" runat="server" ValueReturnControlIds="lbl" /></Scenarios></t:Manager>
	<t:Label ID="lbl" runat="server" />
	<t:Grid ID="grd" runat="server" Command-PostScenarioId="ps" ItemUpdated-PostScenarioId="ps" ItemDeleted-PostScenarioId="ps">
		<Columns>
			<t:TextBoxColumn><Data Field="Name" /></t:TextBoxColumn>
			<t:CheckBoxColumn><Data Field="Ripe" /></t:CheckBoxColumn>
			<t:TextBoxColumn><Data Field="Weight" /></t:TextBoxColumn>
			<t:ButtonColumn Command="Edit" Text="Edit" />
			<t:LinkButtonColumn Command="Update" Text="Save" />
			<t:ImageButtonColumn Command="Delete" Src="x.png" />
			<t:TemplateColumn><ViewTemplate><t:Button ID="buy" runat="server" Text="Buy" Click-Client="return this.get_Container().FireCommand('Buy');" /></ViewTemplate></t:TemplateColumn>
		</Columns>
	</t:Grid>
</form></body></html>
