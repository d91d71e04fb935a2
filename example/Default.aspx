<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnGreet.Click.Server += (s, a) => lblResult.Text = "Hello, " + txtName.Value + "!";
	}
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>TELLAVEL Turbo example</title></head>
<body>
	<form id="form1" runat="server">
		<t:Manager runat="server">
			<Scenarios>
				<t:PostScenario ID="psGreet" runat="server" ValuePostControlIds="txtName" ValueReturnControlIds="lblResult" />
			</Scenarios>
		</t:Manager>
		<t:TextBox ID="txtName" runat="server" />
		<t:Button ID="btnGreet" runat="server" Text="Greet" Click-PostScenarioId="psGreet" />
		<t:Label ID="lblResult" runat="server" />
	</form>
</body>
</html>
