<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" CustomElementSearchEnabled="true" %>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btnServer.Click.Server += (s, a) => pop.Shown = true;
	}
</script>
<html><head runat="server"><style>.big { width: 300px; height: 200px; }</style></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios>
		<t:PostScenario ID="psServer" runat="server"><ReturnControls><t:ControlReference ControlId="pop" Value="false" Properties="Shown" /></ReturnControls></t:PostScenario>
	</Scenarios></t:Manager>
	<t:Button ID="btnOpen" runat="server" Text="Open" />
	<t:Button ID="btnServer" runat="server" Text="Server" Click-PostScenarioId="psServer" />
	<t:Button ID="btnNone" runat="server" Text="None" />
	<t:Button ID="btnBg" runat="server" Text="BG" />
	<t:TextBox ID="txtPage" runat="server" />
	<t:ModalPopupPanel ID="pop" runat="server" Title="Hi" OpenControlIds="btnOpen" OkControlIds="btnOk" CancelControlIds="btnCancel" DefaultButtonId="btnOk">
		<t:TextBox ID="txt" runat="server" />
		<t:Button ID="btnOk" runat="server" Text="OK" />
		<t:Button ID="btnCancel" runat="server" Text="Cancel" />
	</t:ModalPopupPanel>
	<t:ModalPopupPanel ID="popNone" runat="server" Blocking="None" OpenControlIds="btnNone" />
	<t:ModalPopupPanel ID="popBg" runat="server" Blocking="BGOnly" OpenControlIds="btnBg" CssClass="big"><t:Button ID="btnAbove" runat="server" Text="Above" /></t:ModalPopupPanel>
	<t:ModalPopupPanel ID="popAbove" runat="server" Blocking="BGAndPopups" OpenControlIds="btnAbove" ShowTitle="false">Above</t:ModalPopupPanel>
</form></body></html>
