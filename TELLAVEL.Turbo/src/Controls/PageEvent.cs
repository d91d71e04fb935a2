/*
 * A named server-side event that page script can refer to. GetScript emits a JavaScript assignment
 * of the control's shortened UniqueID to a variable, prefixed with the Manager's client prefix
 * when the control's direct parent is a Manager. Raise calls the Server handlers with the current
 * page as sender. The event can be tied to a PostScenario by ID; the scenario control is looked up
 * on first read and cached until the ID changes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Web.Utils;
using System.ComponentModel;
using TELLAVEL.Turbo.Design;

namespace TELLAVEL.Turbo.Controls
{
    public class PageEvent : BaseSpecialControl, IAssignedClientId, IScriptedComponent
    {
        #region Properties

        string _uniqueId = null;
        public override string UniqueID
        {
            get
            {
                // The shortened ID is computed once and cached in _uniqueId through the ref
                // argument.
                return TPage.GetOptimizedUniqueId(ref _uniqueId, base.UniqueID, true, 'E');
            }
        }

        string _postScenarioId;
        PostScenario _postScenario;
        [IDReferenceProperty, NotifyParentProperty(true), TypeConverter(typeof(ControlIdConverter<PostScenarioIdLister>)), DefaultValue("")]
        public string PostScenarioId
        {
            get
            {
                return _postScenarioId;
            }
            set
            {
                // A new ID drops the cached control so the next read of PostScenario looks it up
                // again; choosing the page's empty scenario ID also marks on the current page that
                // the empty scenario is used.
                _postScenarioId = value;
                _postScenario = null;

                if (string.Equals(value, TPage.EmptyPostScenarioId))
                    TPage.Current.EmptyScenarioUsed = true;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public PostScenario PostScenario
        {
            get
            {
                // Throws when an ID is set but no PostScenario with it is found; a control of
                // another type also counts as not found, because of the as cast.
                if (_postScenario == null && !string.IsNullOrEmpty(PostScenarioId))
                {
                    _postScenario = this.FindControlGlobal(PostScenarioId) as PostScenario;

                    if (_postScenario == null)
                        throw new InvalidOperationException(string.Format("The PostScenario with the Id '{0}' wasn't found.", PostScenarioId));
                }
                return _postScenario;
            }
            set
            {
                // Stores the control's UniqueID as the ID; a null value throws
                // NullReferenceException.
                _postScenarioId = value.UniqueID;
                _postScenario = value;
            }
        }

        private string _variable = "";
        [DefaultValue(""), NotifyParentProperty(true)]
        public string Variable
        {
            get
            {
                // An empty Variable falls back to the control's ID, e.g. ID "Save" gives Variable
                // "Save".
                if (string.IsNullOrEmpty(_variable))
                    return ID;
                return _variable;
            }
            set
            {
                _variable = value;
            }
        }

        public event TELLAVEL.DotNetUtils.ParameterEventHandler<string> Server;
        public virtual void Raise(string argument)
        {
            // Handlers receive TPage.Current as sender, not this control.
            if (Server != null)
                Server(TPage.Current, new DotNetUtils.ParameterEventArgs<string>(argument));
        }
        #endregion

        #region IScriptedComponent Members

        public virtual string GetScript()
        {
            // Example: a PageEvent with ID Save directly inside a Manager whose prefix is tv_
            // emits tv_Save = "<its UniqueID>";
            return string.Format("{0} = \"{1}\";", GetVariableName(), UniqueID);
        }

        protected string GetVariableName()
        {
            if (Parent is Manager)
                return ((Manager)Parent).ClientScriptVariablePrefix + Variable;
            
            return Variable;
        }
        #endregion
        #region IComponent Members

        /// <summary>
        /// These new declarations hide the inherited Init and Disposed events from the designer and
        /// editor; they are separate events, so handlers added through a PageEvent-typed reference
        /// don't attach to the base control's events.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler Init;


        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler Disposed;

        #endregion
    }
}
