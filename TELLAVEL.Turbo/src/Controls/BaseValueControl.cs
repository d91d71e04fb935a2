/*
 * Extends the display control's save-and-reset cycle to its value: SaveForReset and Reset run the
 * base step first and then the subclass's SaveValueForReset or ResetValue, so a subclass deals
 * only with its value. ValueChanged is a server event looked up by name.
 */
using System;
using System.Web.UI;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseValueControl : BaseValueDisplayControl
    {
        #region properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty), Editor(typeof(TELLAVEL.Win.Utils.Design.PropertyEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Events")]
        public ServerEvent<EventArgs> ValueChanged { get { return GetServerEvent<EventArgs>("ValueChanged"); } }
        #endregion

        #region methods

        protected internal override void SaveForReset()
        {
            base.SaveForReset();

            SaveValueForReset();
        }

        protected internal override void Reset()
        {
            base.Reset();

            ResetValue();
        }

        protected abstract void SaveValueForReset();
        protected abstract void ResetValue();
        #endregion
    }
}
