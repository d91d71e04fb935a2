<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%-- A captcha whose markup settings make its key five "Q"s (200x60 image); Check shows its Value. --%>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnCheck.Click.Server += (s, a) => lblResult.Text = cap.Value.ToString();
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psCheck" runat="server" ValuePostControlIds="cap" ValueReturnControlIds="lblResult" /></Scenarios></t:Manager>
	<t:Captcha ID="cap" runat="server"><Settings KeyLength="5" ImageSize="200,60" CharRanges="Q" /></t:Captcha>
	<t:Button ID="btnCheck" runat="server" Text="Check" Click-PostScenarioId="psCheck" />
	<t:Label ID="lblResult" runat="server" />
</form></body></html>
