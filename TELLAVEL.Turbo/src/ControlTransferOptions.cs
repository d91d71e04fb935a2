using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Win.Utils;
using TELLAVEL.Win.Utils.Design;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Defines how to transfer the states from one control to another.
	/// </summary>
	public class ControlTransferOptions : BaseSpecialControlNoId, ICloneable
	{

		/// <summary>
		/// Whether to transfer the value of the control. If false, then only the properties specified by <see cref="Properties"/> and <see cref="PropertiesMode"/> are transferred.
		/// </summary>
		[DefaultValue(true)]
		public bool Value {
			get;
			set;
		} = true;
		/// <summary>
		/// Gets or sets the properties to be transferred to or from the control. The items in this list are in combination with the <see cref="PropertiesMode"/>, and to see whether transferring properties is at all enabled, look at the <see cref="AnyProperties"/> property.
		/// </summary>
		[TypeConverter(typeof(MultiStringConverter))]
		[Editor(typeof(StringCollectionEditor<DefaultStringOptionsProvider>), typeof(UITypeEditor))]
		public virtual IList<string> Properties {
			get {
				return _properties;
			}
			// Copies into the existing list instead of replacing it, so a list obtained earlier
			// from the getter keeps seeing the current contents. A null value fails inside
			// AddRange after the list has already been cleared.
			set {
				_properties.Clear();
				_properties.AddRange(value);
			}
		}
		IList<string> _properties = new List<string>();
		/// <summary>
		/// Gets or sets whether the list inside the <see cref="ControlTransferOptions.Properties"/> is an inclusion or exclusion list. See the <see cref="InclusionMode"/> enumeration for details. The default value for this property is <see cref="InclusionMode.Include"/>, which is good enough for most instances.
		/// </summary>
		[DefaultValue(InclusionMode.Include)]
		public InclusionMode PropertiesMode {
			get;
			set;
		}
		/// <summary>
		/// If false, then do not transfer any content at all.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Anything {
			// True when the value or at least one property would be copied; false means the
			// transfer can be skipped entirely.
			get {
				return Value || AnyProperties;
			}
		}
		/// <summary>
		/// If true, then transfer some or all of the properties whose definition is specified in the <see cref="Properties"/> and <see cref="PropertiesMode" /> properties.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AnyProperties {
			// An empty Include list means nothing is copied. Exclude always counts as transferring
			// properties, even with an empty list, since then every property qualifies.
			get {
				return (PropertiesMode == InclusionMode.Include && Properties.Count > 0) ||
					PropertiesMode == InclusionMode.Exclude;
			}
		}
		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>A shallow copy of this instance.</returns>
		public object Clone() {
			// MemberwiseClone shares the _properties list, so the clone and the original see each
			// other's changes to Properties.
			return this.MemberwiseClone();
		}
	}
}
