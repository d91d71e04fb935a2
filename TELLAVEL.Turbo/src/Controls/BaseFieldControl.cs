/*
 * Base for simple form fields with a typed Value: it maps Value to and from a string by type
 * conversion, registers the shared simple-control includes, and adds an onchange attribute that
 * joins the ValueChanged script with any onchange set in Attributes.
 */
using System;
using System.Web.UI;
namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// This is the base class for form field controls.
	/// </summary>
	/// <typeparam name="T">The type of the Value property.</typeparam>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public abstract class BaseFieldControl<T> : BaseValueControl<T>, ISimpleControl
	{
        /// <summary>
        /// Null serializes to "". The setter converts with Convert.ChangeType, so "42" becomes 42
        /// for an int field; any failed conversion is rethrown as an ArgumentException with no
        /// message, and the original exception is dropped.
        /// </summary>
        protected internal override string SerializedValue { get { return Value == null ? "" : Value.ToString(); } set { try { Value = (T)Convert.ChangeType(value, typeof(T)); } catch { throw new ArgumentException(); } } }

        protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
            SimpleControlCommon.RegisterIncludes(this, includes);
		}
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			// The onchange attribute is queued before the base attributes are added.
			AddOnChangeAttributes(writer);
			base.AddAttributesToRender(writer);
		}
		protected virtual void AddOnChangeAttributes(HtmlTextWriter writer)
		{
			// Joins the ValueChanged event script with any onchange already in Attributes; the
			// attribute is written only when the joined script is not empty.
			var script = GetEventScript(ValueChanged.GetEventScript(null), Attributes["onchange"]);
			if (!string.IsNullOrEmpty(script)) writer.AddAttribute(HtmlTextWriterAttribute.Onchange, script);
		}
	}
}
