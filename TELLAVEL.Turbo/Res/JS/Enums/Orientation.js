// The direction items are laid out in.
var Orientation = {Horizontal: 0, Vertical: 1};
