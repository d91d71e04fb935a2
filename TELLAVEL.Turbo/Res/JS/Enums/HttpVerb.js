// The HTTP verb a post scenario uses.
var HttpVerb = {Get: 0, Post: 1};
