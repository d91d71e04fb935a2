// TELLAVEL.Turbo.ResponseValidator.Apply(V): the validators' states that an Ajax answer gives when
// the page is invalid ([{I: client id, V: valid}]); each validator shows its own.
TELLAVEL.Turbo.ResponseValidator = {
	Apply: function(states)
	{
		for(var i = 0; i < states.length; ++i)
		{
			var validator = $$(states[i].I);
			if(validator != null && validator.set_IsValid != null) validator.set_IsValid(states[i].V);
		}
	}
};
