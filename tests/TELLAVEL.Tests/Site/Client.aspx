<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<script runat="server">
	// Before the controls' Init: each radio button takes its group's event then.
	protected override void OnPreInit(EventArgs e)
	{
		base.OnPreInit(e);
		grp.ValueChanged.Server += (s, a) => Show("grp " + grp.Value);
	}
	void lnk_Click(object sender, EventArgs e) { Show("lnk " + txt.Value); }
	void Page_Init(object sender, EventArgs e)
	{
		btn.Click.Server += (s, a) => Show("btn " + txt.Value + " " + hid.Value);
		lnk.Click.Server += (s, a) => lblOut.Text += " +Click";
		img.Click.Server += (s, a) => Show("img " + txt.Value);
		txt.ValueChanged.Server += (s, a) => Show("txt " + txt.Value);
		chk.ValueChanged.Server += (s, a) => Show("chk " + chk.Value);
		btnChange.Click.Server += (s, a) => {
			hid.Value = "from server"; chkOut.Value = true; txtOff.Enabled = false; btnChange.Text = "Changed";
			pnlItem.Visible = false; lblPanel.Text = "panel " + LoadIteration;
			RegisterStartupScript("started", "window.__started = (window.__started || 0) + 1;");
			ResultHashString = "tab=2";
		};
		btnFail.Click.Server += (s, a) => { throw new InvalidOperationException("fail"); };
		btnPage.Click.Server += (s, a) => Show("page " + txt.Value);
		btnGet.Click.Server += (s, a) => Show("get " + Request.HttpMethod + " " + Request.QueryString["txt"]);
		btnRefs.Click.Server += (s, a) => { Show("refs " + txt.Value + "|" + hid.Value + "|" + txtOff.Enabled); txtOff.Enabled = true; txtOff.Value = "not returned"; };
		peHello.Server += (s, a) => Show("page event " + a.Parameter);
	}
	void Show(string text) { lblOut.Text = text; lblJs.Text = "js " + JavaScript; }
	void Page_Load(object sender, EventArgs e) { if (!IsPostBack) lblJs.Text = "js " + JavaScript; }
</script>
<html><head runat="server"></head><body><form runat="server">
	<t:Manager runat="server" AssignedClientIds="lblPanel">
		<Scenarios>
			<t:PostScenario ID="psMain" runat="server" ValuePostControlIds="txt,hid,chk,grp" ValueReturnControlIds="lblOut,lblJs"
				Posting-Client="log('Pi')" Posted-Client="log('Pe')" Response-Client="log('R')" ResponseProcessed-Client="log('D')" Error-Client="function(scenario, error) { log(error.Status == 500 ? 'O' : '?'); }" />
			<t:PostScenario ID="psChange" runat="server" ValuePostControlIds="hid" ValueReturnControlIds="hid,chkOut" UpdatePanelIds="upd" ReturnHashString="true">
				<ReturnControls><t:ControlReference ControlId="txtOff" Value="false" Properties="Enabled" /><t:ControlReference ControlId="btnChange" /></ReturnControls>
			</t:PostScenario>
			<t:PostScenario ID="psPage" runat="server" PostMode="Page" ValuePostControlIds="txt" />
			<t:PostScenario ID="psGet" runat="server" HttpVerb="Get" ValuePostControlIds="txt" ValueReturnControlIds="lblOut" />
			<t:PostScenario ID="psRefs" runat="server" GroupIds="grpRefs">
				<PostControls><t:ControlReference ControlId="txt" /><t:ControlReference ControlId="txtOff" Value="false" Properties="Enabled" /></PostControls>
				<ReturnControls><t:ControlReference ControlId="txtOff" Value="false" Properties="Enabled" /></ReturnControls>
			</t:PostScenario>
		</Scenarios>
		<Groups><t:ControlReferenceGroup ID="grpRefs" runat="server" ValuePostControlIds="txtOff" ValueReturnControlIds="lblOut" /></Groups>
		<GlobalControls><t:GlobalControlReference ControlId="hid" ScenariosMode="Include" ScenarioIdList="psRefs" Direction="Post" /></GlobalControls>
		<PageEvents><t:PageEvent ID="peHello" runat="server" PostScenarioId="psMain" /></PageEvents>
	</t:Manager>
	<t:TextBox ID="txt" runat="server" ValueChanged-PostScenarioId="psMain" />
	<t:Hidden ID="hid" runat="server" Value="from page" />
	<t:CheckBox ID="chk" runat="server" ValueChanged-PostScenarioId="psMain" />
	<t:RadioGroup ID="grp" runat="server" ValueChanged-PostScenarioId="psMain" />
	<t:RadioButton ID="r1" runat="server" GroupId="grp" /><t:RadioButton ID="r2" runat="server" GroupId="grp" />
	<t:Button ID="btn" runat="server" Text="Button" Click-PostScenarioId="psMain" />
	<t:LinkButton ID="lnk" runat="server" Text="Link" Click-PostScenarioId="psMain" OnServerClick="lnk_Click" />
	<t:ImageButton ID="img" runat="server" Src="~/none.png" Click-PostScenarioId="psMain" />
	<t:Label ID="lblOut" runat="server" /> <t:Label ID="lblJs" runat="server" />
	<t:CheckBox ID="chkOut" runat="server" /> <t:TextBox ID="txtOff" runat="server" />
	<t:Button ID="btnChange" runat="server" Text="Change" Click-PostScenarioId="psChange" />
	<t:UpdatePanel ID="upd" runat="server"><t:Label ID="lblPanel" runat="server" /><t:Label ID="pnlItem" runat="server" Text="visible" /></t:UpdatePanel>
	<t:Button ID="btnFail" runat="server" Text="Fail" Click-PostScenarioId="psMain" />
	<t:Button ID="btnPage" runat="server" Text="Page" Click-PostScenarioId="psPage" />
	<t:Button ID="btnGet" runat="server" Text="Get" Click-PostScenarioId="psGet" />
	<t:Button ID="btnRefs" runat="server" Text="Refs" Click-PostScenarioId="psRefs" />
	<script type="text/javascript">var events = []; function log(e) { events.push(e); }</script>
</form></body></html>
