/*
 * Multi-value part value for list controls. The raw value lives in the base MultiPartValue. The
 * lists of selected items and selected indices are derived from it lazily and then cached.
 * Whichever list has been built becomes the source when Value is read, so edits made to a returned
 * list flow back into the joined value. NullifyLists drops both caches.
 */
using System.Collections.Generic;

namespace TELLAVEL.Turbo.Controls
{
    public class ListControlMultiPartValue : MultiPartValue
    {
        List<ListItem> _selectedItems;
        List<int> _selectedIndices;
        IMultiValueListControl _listControl;

        public ListControlMultiPartValue(IMultiValueListControl listControl)
        {
            _listControl = listControl;
        }

        public List<ListItem> SelectedItems
        {
            get
            {
                // Built lazily from the current raw value and cached until NullifyLists clears it.
                // A value with no matching item adds nothing.
                if (_selectedItems == null)
                {
                    _selectedItems = new List<ListItem>();
                    foreach(string val in GetValueList(_value))
                    {
                        ListItem item = _listControl.Items.FindByValue(val);
                        if (item != null)
                            _selectedItems.Add(item);
                    }
                }

                return _selectedItems;
            }
        }

        public List<int> SelectedIndices
        {
            get
            {
                if (_selectedIndices == null)
                {
                    _selectedIndices = new List<int>();
                    // Indices are positions in Options, not in Items.
                    ListItem[] options = _listControl.Options;
                    // Each value maps to the first option with an ordinally equal value; values
                    // with no matching option are skipped. For example, with option values a, b, c
                    // and values "c", "a", the indices are [2, 0].
                    foreach (string val in GetValueList(_value))
                        for (int i = 0; i < options.Length; i++)
                            if (string.Equals(options[i].Value, val))
                            {
                                _selectedIndices.Add(i);
                                break;
                            }
                }

                return _selectedIndices;
            }
        }

        public override string Value
        {
            get
            {
                // The items list takes precedence over the indices list when both have been built.
                // Once built, it is rejoined on every read. For example, items with values x and y
                // give "x,y".
                if (_selectedItems != null)
                {
                    System.Text.StringBuilder val = new System.Text.StringBuilder();
                    foreach (ListItem i in _selectedItems)
                    {
                        if (val.Length > 0)
                            val.Append(",");
                        val.Append(i.Value);
                    }

                    base.Value = val.ToString();
                }
                else if (_selectedIndices != null)
                {
                    System.Text.StringBuilder val = new System.Text.StringBuilder();
                    ListItem[] options = _listControl.Options;
                    // Every cached index must fall within the range of Options when Value is read.
                    foreach (int i in _selectedIndices)
                    {
                        if (val.Length > 0)
                            val.Append(",");
                        val.Append(options[i].Value);
                    }

                    base.Value = val.ToString();
                }

                // When neither list has been built, the raw value is returned unchanged.
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        /// <summary>
        /// After both caches are dropped, the next read of either list rebuilds it from the raw
        /// value.
        /// </summary>
        protected override void NullifyLists()
        {
            base.NullifyLists();
            _selectedItems = null;
            _selectedIndices = null;
        }
    }
}
