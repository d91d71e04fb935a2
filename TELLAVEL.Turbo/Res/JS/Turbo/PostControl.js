// A control that a scenario posts (BaseControlReference.Serialize): I client id, V post its value,
// P the short names of the properties to send, S the name to send the value as.
TELLAVEL.Turbo.PostControl = function PostControl(description)
{
	this.I = description.I;
	this.V = description.V === true;
	this.P = description.P || [];
	this.S = description.S || null;
};
// Adds the control's value to the data and its properties to the state; gives whether it added state.
TELLAVEL.Turbo.PostControl.prototype.Collect = function(data, state)
{
	var control = $$(this.I);
	if(control == null) return false;
	var element = $(this.I);
	if(this.V)
	{
		if(control.GetPostValues != null) control.GetPostValues(data, this.S);
		else if(element.name || this.S) data[this.S || element.name] = element.value;
	}
	if(this.P.length == 0 || control.GetState == null) return false;
	state[this.I] = control.GetState(this.P);
	return true;
};
