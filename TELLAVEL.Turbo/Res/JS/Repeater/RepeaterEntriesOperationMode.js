// Where a repeater sorts and filters its entries: on the client when it has them all, only on the
// server (the entries loaded again), or only on the client.
var RepeaterEntriesOperationMode = {Automatic: 0, ServerOnly: 1, ClientOnly: 2};
