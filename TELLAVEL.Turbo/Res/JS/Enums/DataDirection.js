// Which way a binding carries data (flags, as on the server).
var DataDirection = {None: 0, Bind: 1, Store: 2, Both: 3};
