// A sort direction.
var Direction = {Ascending: 0, Descending: 1};
