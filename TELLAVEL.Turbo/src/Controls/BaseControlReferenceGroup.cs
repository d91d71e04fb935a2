/*
 * Abstract control that names which controls post values, which receive returned values, and which
 * update panels belong to it. Controls can be named in two ways: as plain ID lists, or as nested
 * ControlReference entries. GetPostControls and GetReturnControls merge both forms into one
 * sequence. Update panels are held as a MultiControlValue, which exposes them both as IDs and as
 * resolved UpdatePanel instances.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Design;

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// Nested markup is parsed into the PostControls and ReturnControls inner properties rather
    /// than becoming child controls.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public abstract class BaseControlReferenceGroup : BaseSpecialControl
    {
        private IList<string> _valuePostControlIds = new List<string>();
        private IList<string> _valueReturnControlIds = new List<string>();

        private ControlCollection<ControlReference> _postControls;
        private ControlCollection<ControlReference> _returnControls;
        private MultiControlValue<UpdatePanel> _mpvUpdatePanels;

        public BaseControlReferenceGroup()
        {
            this._postControls = new ControlCollection<ControlReference>(this);
            this._returnControls = new ControlCollection<ControlReference>(this);
            this._mpvUpdatePanels = new MultiControlValue<UpdatePanel>(this);
        }

        [Category("Transfer")]
        [TypeConverter(typeof(MultiStringConverter))]
        [Editor(typeof(ControlIdCollectionEditor<ValueControlIdLister>), typeof(System.Drawing.Design.UITypeEditor))]
        public IList<string> ValuePostControlIds
        {
            get
            {
                return this._valuePostControlIds;
            }
            set
            {
                // The setter clears and refills the existing list instead of replacing it, so a
                // list obtained earlier from the getter sees the new contents.
                this._valuePostControlIds.Clear();
                this._valuePostControlIds.AddRange(value);
            }
        }

        [Category("Transfer")]
        [TypeConverter(typeof(MultiStringConverter))]
        [Editor(typeof(ControlIdCollectionEditor<ValueControlIdLister>), typeof(System.Drawing.Design.UITypeEditor))]
        public IList<string> ValueReturnControlIds
        {
            get
            {
                return this._valueReturnControlIds;
            }
            set
            {
                this._valueReturnControlIds.Clear();
                this._valueReturnControlIds.AddRange(value);
            }
        }

        [Category("Transfer")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlCollection<ControlReference> PostControls
        {
            get { return this._postControls; }
        }

        [Category("Transfer")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlCollection<ControlReference> ReturnControls
        {
            get { return this._returnControls; }
        }

        [Category("Transfer")]
        [TypeConverter(typeof(MultiStringConverter))]
        [Editor(typeof(ControlIdCollectionEditor<UpdatePanelIdLister>), typeof(System.Drawing.Design.UITypeEditor))]
        public IList<string> UpdatePanelIds
        {
            get { return this._mpvUpdatePanels.IdList; }
            set
            {
                // The ID list is edited in place inside the MultiControlValue, which keeps the IDs
                // and the resolved panels together in one object.
                this._mpvUpdatePanels.IdList.Clear();
                this._mpvUpdatePanels.IdList.AddRange(value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<UpdatePanel> UpdatePanels
        {
            // Hidden from the designer, so panels set here are assigned in code rather than in
            // markup.
            get { return this._mpvUpdatePanels.ControlList; }
            set
            {
                this._mpvUpdatePanels.ControlList.Clear();
                this._mpvUpdatePanels.ControlList.AddRange(value);
            }
        }

        public IEnumerable<ControlReference> GetPostControls()
        {
            return GetControls(_postControls, ValuePostControlIds);
        }

        public IEnumerable<ControlReference> GetReturnControls()
        {
            return GetControls(_returnControls, ValueReturnControlIds);
        }

        /// <summary>
        /// Copies the declared references first, then appends one new reference per ID. Nothing is
        /// de-duplicated. For example, one nested reference plus the IDs " txtA" and "txtB" gives
        /// three entries, the last two for "txtA" and "txtB".
        /// </summary>
        private IEnumerable<ControlReference> GetControls(ControlCollection<ControlReference> controls, IEnumerable<string> controlIds)
        {
            // Copying into a new list means that adding IDs never changes the control's own
            // collection.
            List<ControlReference> returned = new List<ControlReference>(controls);

            foreach (string id in controlIds)
                returned.Add(new ControlReference(this, id.Trim()));
            
            return returned;
        }
    }
}
