<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	// rep: objects, paged through LoadEntries; pc: property containers, all given.
	public class Bag : System.Collections.Generic.Dictionary<string, object>, TELLAVEL.DotNetUtils.IPropertiesContainer
	{
		public object GetValue(string name) { object v; return TryGetValue(name, out v) ? v : null; }
		public void SetValue(string name, object value) { this[name] = value; }
	}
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
		rep.Value.Entries = new TELLAVEL.Turbo.Controls.ReflectionRepeaterEntries();
		rep.Value.NumEntries = Names.Length;
		foreach (var n in new[] { "Kiwi", "Lime" })
			pc.Value.Entries.Add(new Bag { { "Name", n }, { "Size", n.Length } });
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psLoad" runat="server" /></Scenarios></t:Manager>
	<t:Repeater ID="rep" runat="server" LoadEntries-PostScenarioId="psLoad" PageUrlParam="pg">
		<Pager Size="3" ButtonCount="2" />
		<ViewItem><p><t:Label ID="n" runat="server" Data-Field="Name" /> <t:Label ID="no" runat="server" Data-Field="No" /></p></ViewItem>
	</t:Repeater>
	<t:Repeater ID="pc" runat="server">
		<Header><ul ItemsContainer></Header><Footer></ul></Footer>
		<ViewItem><li><t:Label ID="n" runat="server" Data-Field="Name" Data-Format="[{0}]" /><t:Hidden ID="s" runat="server" Data-Field="Size" /></li></ViewItem>
	</t:Repeater>
</form></body></html>
