// A selector parsed into its options (tag, *, #id, .class, [name], [name=value], [name="value"],
// :first-child, :last-child, " " and ">" between steps, "," between options); Find(root) gives the
// elements under root that match one of them, in document order.
ElementSearch.FindPath = function(selector)
{
	var option = new ElementSearch.FindPathOption(), step = null, combinator = ElementSearch.Combinator.Descendant, p = 0;
	this._options = [option];
	function Name()
	{
		var start = p;
		while(p < selector.length && (Char.IsLetterOrDigit(selector.charAt(p)) || selector.charAt(p) == "-" || selector.charAt(p) == "_")) ++p;
		return selector.substring(start, p);
	}
	while(p < selector.length)
	{
		var c = selector.charAt(p++);
		if(Char.IsWhiteSpace(c) || c == ">" || c == ",")
		{
			step = null;
			if(c == ">") combinator = ElementSearch.Combinator.Child;
			if(c == ",") this._options.push(option = new ElementSearch.FindPathOption());
			continue;
		}
		if(step == null)
		{
			option.AddStep(step = new ElementSearch.FindPathStep(combinator));
			combinator = ElementSearch.Combinator.Descendant;
		}
		if(c == "#") step.AddComparison(new ElementSearch.AttributeComparison("id", ElementSearch.AttributeOperator.Equals, Name()));
		else if(c == ".") step.AddClass(Name());
		else if(c == ":") step.AddComparison(new ElementSearch.PseudoClassComparison(Name()));
		else if(c == "[")
		{
			var name = Name(), value = null;
			if(selector.charAt(p) == "=")
			{
				var quote = selector.charAt(++p);
				if(quote == "\"" || quote == "'")
				{
					value = selector.substring(p + 1, selector.indexOf(quote, p + 1));
					p += value.length + 2;
				}
				else value = Name();
			}
			step.AddComparison(new ElementSearch.AttributeComparison(name, value == null ? ElementSearch.AttributeOperator.Exists : ElementSearch.AttributeOperator.Equals, value));
			++p;
		}
		else if(c != "*") step.set_Tag(c + Name());
	}
};
ElementSearch.FindPath.prototype.Find = function(root)
{
	var all = root.getElementsByTagName("*"), list = [];
	for(var i = 0; i < all.length; ++i)
		for(var o = 0; o < this._options.length; ++o)
			if(this._options[o].Matches(all[i]))
			{
				list.push(all[i]);
				break;
			}
	return list;
};
