// TELLAVEL.Turbo.Validate(groups), which a post scenario calls before it posts: validates the
// page's enabled validators of those groups and those of no group, all of them when no group is
// given (as the server's TPage.CurrentValidators picks them); false when any is invalid.
TELLAVEL.Turbo.Validate = function(groups)
{
	var all = $BaseValidator.All, valid = true;
	for(var id in all)
	{
		var v = all[id], group = v.get_Group();
		if(!v.get_Enabled()) continue;
		if(groups != null && groups.length > 0 && group && groups.indexOf(group) == -1) continue;
		valid = v.Validate() && valid;
	}
	return valid;
};
