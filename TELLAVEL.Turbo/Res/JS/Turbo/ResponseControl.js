// Applies a control's entry of an Ajax answer (I client id, V value, other keys properties by their
// short names) to the control.
TELLAVEL.Turbo.ResponseControl = {
	Apply: function(entry)
	{
		var control = $$(entry.I);
		if(control != null && control.SetState != null) control.SetState(entry);
	}
};
