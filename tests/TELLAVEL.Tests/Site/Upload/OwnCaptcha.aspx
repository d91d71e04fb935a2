<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%-- A captcha with its own size and key length, and its characters from code: its key is four "Z"s. --%>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		cap.CharRanges = new[] { new TELLAVEL.DotNetUtils.Range<char>('Z', 'Z') };
		btnCheck.Click.Server += (s, a) => lblResult.Text = cap.Value.ToString();
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psCheck" runat="server" ValuePostControlIds="cap" ValueReturnControlIds="lblResult" /></Scenarios></t:Manager>
	<t:Captcha ID="cap" runat="server" ImageSize="120,40" KeyLength="4" />
	<t:Button ID="btnCheck" runat="server" Text="Check" Click-PostScenarioId="psCheck" />
	<t:Label ID="lblResult" runat="server" />
</form></body></html>
