using System;
using System.Web.UI;
using System.Web.UI.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// Implements a custom designer for <see cref="DelayedLoadPanel"/>.
	/// </summary>
	public class DelayedLoadPanelDesigner : ControlDesigner
	{
		/// <summary>
		/// Implements custom <see cref="EditableDesignerRegion"/>.
		/// </summary>
		private class DelayedLoadPanelRegion : TemplatedEditableDesignerRegion
		{
			/// <summary>
			/// The region holds the owning object and its Template descriptor so edits can be
			/// written back through the property.
			/// </summary>
			private object _object;
			private PropertyDescriptor _propertyDescriptor;
			private ITemplate _template;

			/// <summary>
			/// Constructor.
			/// </summary>
			public DelayedLoadPanelRegion(object obj, ITemplate template, PropertyDescriptor descriptor, TemplateDefinition definition) : base(definition)
			{
				// Initialize parameters
				_template = template;
				_object = obj;
				_propertyDescriptor = descriptor;

				// Ensure the region is sized correctly
				EnsureSize = true;
			}

			/// <summary>
			/// Gets the underlying object.
			/// </summary>
			public object Object
			{get {return _object;}}

			/// <summary>
			/// Gets the underlying <see cref="PropertyDescriptor"/>.
			/// </summary>
			public PropertyDescriptor PropertyDescriptor
			{get {return _propertyDescriptor;}}

			/// <summary>
			/// Gets/Sets the template.
			/// </summary>
			public ITemplate Template
			{get {return _template;} set {_template = value;}}
		}

		#region Properties

		/// <summary>
		/// Use a preview control?
		/// </summary>
		protected override bool UsePreviewControl
		{get {return true;}}

		/// <summary>
		/// Gets the accociated control.
		/// </summary>
		protected DelayedLoadPanel Control
		{get {return (DelayedLoadPanel)Component;}}

		/// <summary>
		/// Method initial template.
		/// </summary>
		protected SingleInstanceTemplate InitialTemplate
		{get {return Control.Initial;}}

		/// <summary>
		/// Method content template.
		/// </summary>
		protected SingleInstanceTemplate ContentTemplate
		{get {return Control.Content;}}

		#endregion

		/// <summary>
		/// Implements <see cref="ControlDesigner"/>. 
		/// </summary>
		public override string GetDesignTimeHtml(DesignerRegionCollection regions)
		{
			// If something goes wrong, simply render control default html
			if (regions == null)
				return base.GetDesignTimeHtml(regions);

			// Regions are added in this order so that indexes 0 and 1 match the _designerRegion
			// markers in the HTML below.
			AddRegion(regions, InitialTemplate);
			AddRegion(regions, ContentTemplate);

			// The _designerRegion attribute values refer to region indexes: 0 is Initial and 1 is
			// Content.
			return "<div><div style=\"font:bold 13px Verdana;color:Red;\">Initial</div><div _designerRegion=\"0\"></div><div style=\"font:bold 13px Verdana;color:Red;\">Content</div><div _designerRegion=\"1\"></div></div>";
		}

		/// <summary>
		/// Implements <see cref="ControlDesigner"/>. 
		/// </summary>
		public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
		{
			// Only this designer's own regions are handled here; anything else uses the base
			// behaviour.
			if (region is DelayedLoadPanelRegion)
			{
				// Gets the template object being edited.
				ITemplate template = ((DelayedLoadPanelRegion)region).Template;

				// A null template has nothing to persist, so it falls through to the default
				// content.
				if (template != null)
				{
					// Gets the designer host.
					IDesignerHost host = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));

					// Serializes the template object into the extended designer file format.
					return ControlPersister.PersistTemplate(template, host);
				}
			}

			// Use the default implementation.
			return base.GetEditableDesignerRegionContent(region);
		}

		/// <summary>
		/// Implements <see cref="ControlDesigner"/>. 
		/// </summary>
		public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
		{
			// Writing through the property descriptor routes the change through the designer's
			// property system, and caching the template keeps later reads of this region current.
			if (region is DelayedLoadPanelRegion)
			{
				// Gets the designer host.
				IDesignerHost host = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));

				// Parses the content back into a template object.
				ITemplate template = ControlParser.ParseTemplate(host, content);

				// Sets the template on the owner's property.
				((DelayedLoadPanelRegion)region).PropertyDescriptor.SetValue(((DelayedLoadPanelRegion)region).Object, template);
				((DelayedLoadPanelRegion)region).Template = template;
			}
		}

		/// <summary>
		/// Adds a region.
		/// </summary>
		private void AddRegion(DesignerRegionCollection regions, SingleInstanceTemplate template)
		{
			// Create a DesignerRegion instance on the Template property.
			DesignerRegion region = new DelayedLoadPanelRegion(
				template, 
				template.Template, 
				TypeDescriptor.GetProperties(template)["Template"], 
				new TemplateDefinition(this, "Template", template, "Template"));

			// Adds the region to the collection.
			regions.Add(region);
		}
	}
}
