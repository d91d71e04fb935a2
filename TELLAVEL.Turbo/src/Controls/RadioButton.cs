/*
 * Radio button tied to a RadioGroup named by GroupId. During OnInit it finds the group, registers
 * with it and takes the group's ValueChanged script. It renders type "radio" with the group's
 * UniqueID as its name and its own ID as its value, so every button in a group shares one name and
 * the posted value tells which one was chosen.
 */
using System;
using System.Web.UI;
using TELLAVEL.Web.Utils;
namespace TELLAVEL.Turbo.Controls
{
    public class RadioButton : BaseToggleControl
    {
        public string GroupId { get; set; }
        /// <summary>
        /// Looked up again on every access through FindControlGlobal; null when GroupId names no
        /// RadioGroup.
        /// </summary>
        public RadioGroup Group { get { return this.FindControlGlobal(GroupId) as RadioGroup; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Both checks throw during init, so a missing or wrong GroupId fails the page before
            // any rendering.
            if(string.IsNullOrEmpty(GroupId)) throw new InvalidOperationException(string.Format("Radio button '{0}' needs a group ID. Radio buttons are useless without a group.", ID));
            if(Group == null) throw new InvalidOperationException(string.Format("Radio group '{0}' not found for radio button '{1}'.", GroupId, ID));

            // The button registers with its group and copies the group's ValueChanged script, so a
            // change on any button fires the group's event.
            Group.Register(this);
            ValueChanged.CopyFrom(Group.ValueChanged);
        }
		/// <summary>
		/// The base name attribute is turned off because AddAttributesToRender writes the
		/// group-wide name instead.
		/// </summary>
		protected override bool IsNameAttributeRendered()
		{
			return false;
		}
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
			// One shared name per group is what makes the browser allow only one checked button.
			writer.AddAttribute(HtmlTextWriterAttribute.Name, Group.UniqueID);
			base.AddAttributesToRender(writer);
        }
		protected override void AddValueAttributes(HtmlTextWriter writer)
		{
			base.AddValueAttributes(writer);
			// The ID goes after the checked flag, so the value posted under the group name
			// identifies the selected button.
			writer.AddAttribute(HtmlTextWriterAttribute.Value, ID);
		}
    }
}
