<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		dlp.Display.Server += (s, a) => lblContent.Text = "Loaded";
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:DelayedLoadPanel ID="dlp" runat="server" Display-Client="window.__initial = document.readyState + ' ' + document.getElementById('initial').innerHTML;" DisplayComplete-Client="window.__complete = 1;">
		<Initial><span id="initial">Loading...</span></Initial>
		<Content><t:Label ID="lblContent" runat="server" /></Content>
	</t:DelayedLoadPanel>
</form></body></html>
