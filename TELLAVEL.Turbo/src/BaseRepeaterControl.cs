/*
 * Base for child controls built with a fixed owning Repeater, passed to the constructor and
 * exposed read-only as Owner.
 */
using System.Web.UI;

namespace TELLAVEL.Turbo
{
    public abstract class BaseRepeaterControl : Control, ISubComponent<Controls.Repeater>
    {
        public BaseRepeaterControl(Controls.Repeater owner)
        {
            _owner = owner;
        }

        Controls.Repeater _owner;
        public Controls.Repeater Owner { get { return _owner; } }
    }
}
