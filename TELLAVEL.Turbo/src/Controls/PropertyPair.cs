/*
 * One node of a tree that maps an object property name (ObjectProperty) to a JSON property name
 * (JSONProperty), with Children describing nested properties. A Resolve event lets code supply a
 * value for an entity instead of having it read by name, and TryResolve raises that event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;

using TELLAVEL.DotNetUtils;
using TELLAVEL.Win.Utils.Design;

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// Lets markup list child PropertyPair elements directly inside this element; they fill
    /// Children.
    /// </summary>
    [ParseChildren(true, "Children")]
    public class PropertyPair
    {
        #region Events

        public event EventHandler<PropertyEventArgs> Resolve;

        #endregion

        #region Local fields

        private List<PropertyPair> _subProperties = new List<PropertyPair>();

        private string _objectProperty;

        #endregion

        #region Construction and initialization
        public PropertyPair()
        {
            // Both names start as "", matching their DefaultValue attributes.
            this.ObjectProperty = "";
            this.JSONProperty = "";
        }
        public PropertyPair(String objectProperty, String jsonProperty)
        {
            this.ObjectProperty = objectProperty;
            this.JSONProperty = jsonProperty;
        }
        #endregion

        #region Public properties

        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [DefaultValue("")]
        public string ObjectProperty { get { return _objectProperty; } set { _objectProperty = value; } }
        [DefaultValue("")]
        [PersistenceMode(PersistenceMode.Attribute)]
        [NotifyParentProperty(true)]
        public string JSONProperty { get; set; }

        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [Editor(typeof(NestedCollectionEditor), typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        public List<PropertyPair> Children { get { return _subProperties; } }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PropertyPair[] ChildrenArray
        {
            // The getter returns a copy. The setter replaces the contents of the list while
            // keeping the same Children instance.
            get { return _subProperties.ToArray();  }
            set { _subProperties.Clear(); _subProperties.AddRange(value); }
        }

        #endregion

        #region Protected internal methods

        /// <summary>
        /// Returns true whenever any Resolve handler is attached, even one that leaves Result
        /// unset. The caller then uses that result, which may be null, and skips the lookup by
        /// name.
        /// </summary>
        protected internal bool TryResolve(object entity, out object result)
        {
            if (Resolve != null)
            {
                PropertyEventArgs e = new PropertyEventArgs(entity);
                Resolve(this, e);
                result = e.Result;
                return true;
            }
            result = null;
            return false;
        }

        #endregion
    }
}
