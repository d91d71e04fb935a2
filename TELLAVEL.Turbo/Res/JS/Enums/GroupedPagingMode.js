// How a grouped repeater pages: the entries then groups them, or groups them and pages the entries
// or the top groups.
var GroupedPagingMode = {PageEntriesThenGroup: 0, GroupThenPageEntries: 1, GroupThenPageTopGroups: 2};
