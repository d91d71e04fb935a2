<%@ Control Language="C#" Inherits="TELLAVEL.Turbo.Controls.BaseUserControl" %>
<%-- A user control with an entity text box: a city, typed by its name. --%>
<script runat="server">
	public class City { public string Name; }
	public class CityBox : TELLAVEL.Turbo.Controls.BaseEntityTextBox<City>
	{
		protected override string GetValueText(City value) { return value.Name; }
		protected override City ResolveValue(string text) { return new City { Name = text }; }
	}
	readonly CityBox _box = new CityBox { ID = "city" };
	public City Value { get { return _box.Value; } }
	void Page_Init(object sender, EventArgs e) { Controls.Add(_box); }
</script>
