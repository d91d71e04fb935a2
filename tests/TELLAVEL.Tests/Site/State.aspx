<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<%-- The state that the page writes and reads back: the state field "_V" (a form post sends it) and
     a reference to a control that is not the library's; a validator whose control is not there and
     a radio group with no scenario of its own do not stop the page. --%>
<script runat="server">
	void Page_Init(object sender, EventArgs e)
	{
		btn.Click.Server += (s, a) => lblOut.Text = "was " + btnOther.Text;
	}
	void Page_Load(object sender, EventArgs e) { if (!IsPostBack) btnOther.Text = "first visit"; }
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server"><Scenarios><t:PostScenario ID="ps" runat="server" ValueReturnControlIds="lblOut">
		<PostControls><t:ControlReference ControlId="plain" /><t:ControlReference ControlId="btnOther" Value="false" Properties="Text" /></PostControls>
	</t:PostScenario></Scenarios></t:Manager>
	<asp:Label ID="plain" runat="server" />
	<t:Button ID="btnOther" runat="server" Text="Other" />
	<t:Button ID="btn" runat="server" Text="Post" Click-PostScenarioId="ps" />
	<t:Label ID="lblOut" runat="server" />
	<t:RequiredValidator ID="rvNone" runat="server" ValidatedControlId="none" />
	<t:RadioGroup ID="grp" runat="server" /><t:RadioButton ID="r1" runat="server" GroupId="grp" />
</form></body></html>
