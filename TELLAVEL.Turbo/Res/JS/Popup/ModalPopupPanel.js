// $ModalPopupPanel (ModalPopupPanel.cs): Shown (S) shows the panel in the middle of the window, above
// the panels shown before it, with a blocker under it as Blocking (B) says: 0 none, 1 over the page,
// 2 over the page and the panels under it, 3 that and the keys typed outside it. Its title moves
// it; Enter in it clicks its default button (DB).
function $ModalPopupPanel(id)
{
	$BaseComplexControl.call(this, id);
	this._element.style.display = "none";
}
$ModalPopupPanel.Inherit($BaseComplexControl);
$ModalPopupPanel.prototype.get_Shown = function()
{
	return $ModalPopupPanel._shown.IndexOf(this) != -1;
};
$ModalPopupPanel.prototype.set_Shown = function(value)
{
	var list = $ModalPopupPanel._shown;
	if(value == this.get_Shown()) return;
	if(value) list.push(this);
	else list.Remove(this);
	this._element.style.display = value ? "" : "none";
	if(value)
	{
		var size = SizePos.FromElement(this._element).get_Size(), root = document.documentElement;
		this._MoveTo(new Point((root.clientWidth - size.get_Width()) / 2, (root.clientHeight - size.get_Height()) / 2));
	}
	$ModalPopupPanel._Block();
};
$BaseControl.Define($ModalPopupPanel, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Shown", "S", false),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Blocking", "B", 3),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("OpenArgument", "OA", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("DefaultButtonId", "DB", null)
]);
// The panels shown, the last on top.
$ModalPopupPanel._shown = [];
$ModalPopupPanel.ZIndex = 10000;
$ModalPopupPanel.prototype.Init = function()
{
	var self = this;
	$BaseComplexControl.prototype.Init.call(this);
	var title = ElementSearch.FindFirst("#" + this._id + " > div[onselectstart]");
	if(title != null) Events.Add(title, "mousedown", function(e) { self._title_MouseDown(e); });
	Events.Add(this._element, "keydown", function(e) { return self._KeyDown(e); });
};
// Keeps the panel inside the window.
$ModalPopupPanel.prototype._MoveTo = function(point)
{
	var size = SizePos.FromElement(this._element).get_Size(), root = document.documentElement;
	this._element.style.left = Math.Limit(point.get_X(), 0, root.clientWidth - size.get_Width()) + "px";
	this._element.style.top = Math.Limit(point.get_Y(), 0, root.clientHeight - size.get_Height()) + "px";
};
$ModalPopupPanel.prototype._title_MouseDown = function(e)
{
	var self = this, body = document.body;
	var offset = Events.GetMouseCoordsScreen(e).Subtract(SizePos.FromElement(this._element).get_Point());
	var move = function(e)
	{
		self._MoveTo(Events.GetMouseCoordsScreen(e).Subtract(offset));
		return Events.Cancel(e);
	};
	var up = function()
	{
		Events.Remove(document, "mousemove", move);
		Events.Remove(document, "mouseup", up);
		body.set_SelectionEnabled(true);
	};
	Events.Add(document, "mousemove", move);
	Events.Add(document, "mouseup", up);
	body.set_SelectionEnabled(false);
};
$ModalPopupPanel.prototype._KeyDown = function(e)
{
	var button = $(this.get_DefaultButtonId() || ""), target = e.target || e.srcElement;
	if(Events.GetKeyCode(e) != 13 || button == null || /^(textarea|submit|button|image|reset)$/i.test(target.type || "")) return true;
	Events.Stop(e);
	button.click();
	return Events.Cancel(e);
};
// Puts the panels in their order and the blocker under the top one that blocks the panels (2, 3),
// else under all panels when one blocks the page (1).
$ModalPopupPanel._Block = function()
{
	var list = $ModalPopupPanel._shown, z = $ModalPopupPanel.ZIndex, blockerZ = null;
	for(var i = 0; i < list.length; ++i)
	{
		var blocking = list[i].get_Blocking();
		list[i].get_Element().style.zIndex = z + 2 * i + 2;
		if(blocking >= 2) blockerZ = z + 2 * i + 1;
		else if(blocking == 1 && blockerZ == null) blockerZ = z;
	}
	var blocker = $ModalPopupPanel._blocker;
	if(blocker == null)
	{
		blocker = $ModalPopupPanel._blocker = document.createElement("div");
		blocker.className = "ModalPopupBlocker";
		blocker.set_Opacity(0.3);
		document.body.appendChild(blocker);
		if(CSS.MakeBlocking != null) CSS.MakeBlocking(blocker);
		Events.Add(document, "keydown", $ModalPopupPanel._document_KeyDown);
	}
	blocker.style.display = blockerZ == null ? "none" : "";
	if(blockerZ != null) blocker.style.zIndex = blockerZ;
	if(CSS.HideWindowedElements != null) CSS.HideWindowedElements(list.length > 0, list.length > 0 ? list[list.length - 1].get_Element() : null);
};
// Blocking 3: a key typed outside the top panel does nothing.
$ModalPopupPanel._document_KeyDown = function(e)
{
	var list = $ModalPopupPanel._shown, top = list[list.length - 1];
	if(top == null || top.get_Blocking() != 3) return true;
	for(var element = e.target || e.srcElement; element != null; element = element.parentNode)
		if(element == top.get_Element()) return true;
	return Events.Cancel(e);
};
