/*
 * Base for list controls that hold several selected values at once. All value properties delegate
 * to one ListControlMultiPartValue built over this control. The comma-joined Value, the value
 * list, the selected items and the selected indices are therefore views of the same state.
 */
using System.Collections.Generic;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseComplexMultiValueListControl : BaseComplexListControl, IMultiValueListControl
    {
        ListControlMultiPartValue _mpv;

        public BaseComplexMultiValueListControl() : base()
        {
            // Passing this lets the part value look up items and options in this control's own
            // list.
            _mpv = new ListControlMultiPartValue(this);
        }

        public override string Value
        {
            get
            {
                return _mpv.Value;
            }

            set
            {
                _mpv.Value = value;
            }
        }

        public List<string> Values
        {
            get { return _mpv.ValueList; }
        }

        public List<ListItem> SelectedItems
        {
            get
            {
                return _mpv.SelectedItems;
            }
        }

        public List<int> SelectedIndices
        {
            get
            {
                return _mpv.SelectedIndices;
            }
        }
   }
}
