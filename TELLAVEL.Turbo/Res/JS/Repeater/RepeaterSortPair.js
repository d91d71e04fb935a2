// A sort of a repeater (DeserializeSorts): its expression, the name that stands for it in the URL
// and the ids of the links that sort by it.
function RepeaterSortPair()
{
	this.Expression = null;
	this.UrlName = null;
	this.ControlIds = [];
}
// Reads [expression, url name, [link ids]].
RepeaterSortPair.prototype.Deserialize = function(value)
{
	this.Expression = value[0];
	this.UrlName = value[1];
	this.ControlIds = value[2] || [];
	return this;
};
