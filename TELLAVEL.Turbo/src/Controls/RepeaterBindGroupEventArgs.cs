/*
 * Carries the header control, the footer control and the EntryGroup<int> for one group being bound
 * in a repeater. All three are set in the constructor and are read-only after that.
 */
using System;
using System.Web.UI;

using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
    public class RepeaterBindGroupEventArgs : EventArgs
    {
        private Control _header;
        private Control _footer;
        private EntryGroup<int> _group;

        public RepeaterBindGroupEventArgs(Control header, Control footer, EntryGroup<int> group)
        {
            _header = header;
            _footer = footer;
            _group = group;
        }

        public Control Header { get { return _header; } }
        public Control Footer { get { return _footer; } }
        public EntryGroup<int> Group { get { return _group; } }
    }
}
