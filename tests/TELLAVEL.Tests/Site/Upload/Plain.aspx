<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%-- Upload.aspx with a RegexValidator on the file name, for posts without JavaScript. --%>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnSend.Click.Server += (s, a) => lblResult.Text = fu.Value == null ? "none:" + txt.Value : fu.Value.Name + ":" + fu.Value.Size + ":"
			+ BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.IO.File.ReadAllBytes(fu.Value.TempFileName))) + ":" + txt.Value;
	}
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="psSend" runat="server" ValuePostControlIds="fu,txt" ValueReturnControlIds="lblResult" /></Scenarios></t:Manager>
	<t:FileUpload ID="fu" runat="server" />
	<t:TextBox ID="txt" runat="server" />
	<t:Button ID="btnSend" runat="server" Text="Send" Click-PostScenarioId="psSend" />
	<t:Label ID="lblResult" runat="server" />
	<t:RegexValidator ID="valName" runat="server" ValidatedControlId="fu" Regex="\.txt$" InlineMessage="not a text file" />
</form></body></html>
