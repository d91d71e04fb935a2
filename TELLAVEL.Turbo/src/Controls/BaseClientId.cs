/*
 * Base for components that refer to another control by id and produce client script for it. The
 * target control is looked up from ControlId. Outside design mode, OnInit calls
 * EnsureControlIdRendered on it, and subclasses supply the script through GetScript.
 */
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	public abstract class BaseClientId : BaseSpecialControlNoId, IClientId, IScriptedComponent, IControlReference
	{
		private Control _control;
		[DefaultValue("")]
		[TypeConverter(typeof(ControlIdConverter<ControlIdLister>))]
		[IDReferenceProperty(typeof(Control))]
		public string ControlId { get; set; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Control Control { get { return this.GetControl(this, ref _control); } }
		public BaseClientId()
		{
			ControlId = "";
		}
		protected override void OnInit(System.EventArgs e)
		{
			base.OnInit(e);
			if (!this.get_IsDesignMode())
			{
				this.EnsureControlIdRendered();
			}
		}
		public abstract string GetScript();
	}
}
