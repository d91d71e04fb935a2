// $BaseComplexValueControl: a complex control with a value: the server sets it after Load through
// set_SerializedValue(<string>), posts read it back under the element's name, and ValueChanged
// raises when it changes.
function $BaseComplexValueControl(id)
{
	$BaseComplexControl.call(this, id);
	this._serializedValue = null;
}
$BaseComplexValueControl.Inherit($BaseComplexControl);
$BaseComplexControl.DefineEvents($BaseComplexValueControl, ["ValueChanged"]);
$BaseComplexValueControl.prototype.get_SerializedValue = function() { return this._serializedValue; };
$BaseComplexValueControl.prototype.set_SerializedValue = function(value) { this._serializedValue = value; };
$BaseComplexValueControl.prototype.SetState = function(state)
{
	$BaseComplexControl.prototype.SetState.call(this, state);
	if("V" in state) this.set_SerializedValue(state.V);
};
$BaseComplexValueControl.prototype.GetPostValues = function(data, sendAs)
{
	var value = this.get_SerializedValue();
	if(value != null) data[sendAs || this._element.getAttribute("name") || this._id] = value;
};
$BaseComplexValueControl.prototype.OnValueChanged = function(args)
{
	return this.Raise("ValueChanged", args);
};
