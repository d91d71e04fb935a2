<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">
	// rep: objects, paged through LoadEntries, posted back as Fruits; pc: property containers, all given.
	public class Bag : System.Collections.Generic.Dictionary<string, object>, TELLAVEL.DotNetUtils.IPropertiesContainer
	{
		public object GetValue(string name) { object v; return TryGetValue(name, out v) ? v : null; }
		public void SetValue(string name, object value) { this[name] = value; }
	}
	public class Fruit { public string Name { get; set; } public int No { get; set; } }
	static readonly string[] Names = { "Apple", "Banana", "Cherry", "Date", "Elder", "Fig", "Grape" };
	void Page_Init(object sender, EventArgs e)
	{
		rep.LoadEntries.Server += (s, a) =>
		{
			var list = new TELLAVEL.Turbo.Controls.ReflectionRepeaterEntries();
			for (var i = a.FirstRow; i < Math.Min(Names.Length, a.FirstRow + a.NumRows); i++)
				list.Add(new { Name = Names[i], No = i + 1 });
			a.Entries = list;
			a.TotalNumEntries = Names.Length;
		};
		rep.CreateEntry += (s, a) => a.Entry = new Fruit();
		btnVal.Click.Server += (s, a) => lblOut.Text = "posted: first " + rep.Value.FirstIndex + ", of " + rep.Value.NumEntries + ", " + string.Join(" ", rep.Value.Entries.Cast<Fruit>().Select(f => f.Name + f.No));
		rep.Value.Entries = new TELLAVEL.Turbo.Controls.ReflectionRepeaterEntries();
		rep.Value.NumEntries = Names.Length;
		foreach (var n in new[] { "Kiwi", "Lime" })
			pc.Value.Entries.Add(new Bag { { "Name", n }, { "Size", n.Length } });
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psLoad" runat="server" /><t:PostScenario ID="psVal" runat="server" ValuePostControlIds="rep" ValueReturnControlIds="lblOut" /></Scenarios></t:Manager>
	<t:Repeater ID="rep" runat="server" LoadEntries-PostScenarioId="psLoad" PageUrlParam="pg">
		<Pager Size="3" ButtonCount="2" />
		<ViewItem><p><t:Label ID="n" runat="server" Data-Field="Name" /> <t:Label ID="no" runat="server" Data-Field="No" /></p></ViewItem>
	</t:Repeater>
	<t:Button ID="btnVal" runat="server" Text="Post value" Click-PostScenarioId="psVal" /><t:Label ID="lblOut" runat="server" />
	<t:Repeater ID="pc" runat="server">
		<Header><ul ItemsContainer></Header><Footer></ul></Footer>
		<ViewItem><li><t:Label ID="n" runat="server" Data-Field="Name" Data-Format="[{0}]" /><t:Hidden ID="s" runat="server" Data-Field="Size" /></li></ViewItem>
	</t:Repeater>
</form></body></html>
