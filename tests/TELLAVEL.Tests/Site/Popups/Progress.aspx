<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnSlow.Click.Server += (s, a) => { System.Threading.Thread.Sleep(1500); lbl.Text = "Done"; };
		btnQuick.Click.Server += (s, a) => lbl.Text = "Quick";
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios>
		<t:PostScenario ID="psSlow" runat="server" ValueReturnControlIds="lbl" />
		<t:PostScenario ID="psQuick" runat="server" ValueReturnControlIds="lbl" />
	</Scenarios></t:Manager>
	<t:Button ID="btnSlow" runat="server" Text="Slow" Click-PostScenarioId="psSlow" />
	<t:Button ID="btnQuick" runat="server" Text="Quick" Click-PostScenarioId="psQuick" />
	<t:Label ID="lbl" runat="server" />
	<t:TurboProgress ID="prg" runat="server" ScenarioIds="psSlow,psQuick" DisplayTimeout="500">Working...</t:TurboProgress>
</form></body></html>
