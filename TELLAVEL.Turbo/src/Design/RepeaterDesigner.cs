/*
 * Design-time support for Repeater that shows its Header, ViewItem, EditItem and Footer templates
 * as four editable regions. GetDesignTimeHtml registers one region per template in that order. The
 * returned markup places each region through a _designerRegion index that matches its position in
 * the collection. Region content is read by persisting the region's template to markup. It is
 * written back by parsing the markup into a new template, which is stored on the template object
 * and cached in the region.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Web.UI;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design {
public class RepeaterDesigner : ControlDesigner {
   public override string GetDesignTimeHtml(DesignerRegionCollection regions) {
      // Without a region collection nothing can be registered, so the base HTML is returned.
      if (regions == null)
         return base.GetDesignTimeHtml(regions);

      // The order of these calls fixes the region indexes 0 to 3 used in the markup below;
      // reordering them would place templates under the wrong labels.
      AddRegion(regions, Control.Header);
      AddRegion(regions, Control.ViewItem);
      AddRegion(regions, Control.EditItem);
      AddRegion(regions, Control.Footer);

      return "<div>" +
            "<div style=\"font:bold 13px Verdana;color:Red;\">Header</div>" +
            "<div _designerRegion=\"0\"></div>" +
            "<div style=\"font:bold 13px Verdana;color:Red;\">ViewItem</div>" +
            "<div _designerRegion=\"1\"></div>" +
            "<div style=\"font:bold 13px Verdana;color:Red;\">EditItem</div>" +
            "<div _designerRegion=\"2\"></div>" +
            "<div style=\"font:bold 13px Verdana;color:Red;\">Footer</div>" +
            "<div _designerRegion=\"3\"></div>" +
         "</div>";
   }

   public override string GetEditableDesignerRegionContent(EditableDesignerRegion region) {
      var repRegion = region as RepeaterRegion;
      if (repRegion != null) {
         var template = repRegion.Template;
         if (template != null) {
            var designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
            return ControlPersister.PersistTemplate(template, designerHost);
         }
      }

      return base.GetEditableDesignerRegionContent(region);
   }

   public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content) {
      var repRegion = region as RepeaterRegion;
      if (repRegion != null) {
         var designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
         var template = ControlParser.ParseTemplate(designerHost, content);
         // The property descriptor writes the parsed template to the template object's Template
         // property. Updating the region's cached copy makes a later read return the edited
         // content.
         repRegion.PropertyDescriptor.SetValue(repRegion.Object, template);
         repRegion.Template = template;
      }
   }

   /// <summary>
   /// Editable region that keeps the template object, the descriptor of its Template property and
   /// the current ITemplate, so edits can be read and written back.
   /// </summary>
   class RepeaterRegion : TemplatedEditableDesignerRegion {
      private object _object;
      private PropertyDescriptor _propertyDescriptor;
      ITemplate _template;

      public RepeaterRegion(object obj, ITemplate template, PropertyDescriptor descriptor, TemplateDefinition definition)
         : base(definition) {
         _template = template;
         _object = obj;
         _propertyDescriptor = descriptor;
         EnsureSize = true;
      }

      public object Object { get { return _object; } }
      public PropertyDescriptor PropertyDescriptor { get { return _propertyDescriptor; } }
      public ITemplate Template { get { return _template; } set { _template = value; } }
   }

   protected override bool UsePreviewControl {
      get { return true; }
   }

   protected Repeater Control {
      get { return (Repeater)Component; }
   }

   /// <summary>
   /// Only SingleInstanceTemplate and MultipleInstanceTemplate supply an ITemplate. Any other
   /// MarkupTemplate gets a region with a null template, and reading its content falls back to the
   /// base designer.
   /// </summary>
   private void AddRegion(DesignerRegionCollection regions, MarkupTemplate template) {
      ITemplate itemplate = null;
      if (template is SingleInstanceTemplate)
         itemplate = ((SingleInstanceTemplate)template).Template;
      else if (template is MultipleInstanceTemplate)
         itemplate = ((MultipleInstanceTemplate)template).Template;

      // Every region uses the name "Template"; the markup tells them apart only by their position
      // in the collection.
      EditableDesignerRegion region = new RepeaterRegion(template,
         itemplate,
         TypeDescriptor.GetProperties(template)["Template"],
         new TemplateDefinition(this,
            "Template", //  Region Name
            template, // Region Owner Component
            "Template"));
      regions.Add(region);
   }
}


}
