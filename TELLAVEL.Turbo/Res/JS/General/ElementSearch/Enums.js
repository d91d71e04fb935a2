// What the custom selector engine tells apart: how a step of a path stands to the step before it
// (" " or ">"), and how an attribute is compared ([name] or [name=value]).
ElementSearch.Combinator = {Descendant: 0, Child: 1};
ElementSearch.AttributeOperator = {Exists: 0, Equals: 1};
