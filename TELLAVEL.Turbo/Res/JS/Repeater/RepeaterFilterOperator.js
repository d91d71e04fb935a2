// How a repeater's filter compares an entry's value with its own (the server's
// RepeaterFilterOperator): as texts, or as numbers from Greater on.
var RepeaterFilterOperator = {Equals: 0, Contains: 10, StartsWith: 11, EndsWith: 12, Greater: 20, GreaterOrEqual: 21, Less: 22, LessOrEqual: 23};
