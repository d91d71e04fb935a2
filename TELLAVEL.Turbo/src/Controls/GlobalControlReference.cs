/*
 * Control reference that also carries transfer settings: the PostScenarios it applies to, chosen
 * by ID, with ScenariosMode defaulting to All, and a Direction defaulting to Both. The scenario
 * IDs and the resolved scenario controls are both held by one MultiControlValue built around this
 * object.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using TELLAVEL.Turbo.Design;
using TELLAVEL.DotNetUtils;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
    public class GlobalControlReference : BaseControlReference
    {
        public GlobalControlReference()
        {
            _mcvScenarios = new MultiControlValue<PostScenario>(this);
            ScenariosMode = InclusionMode.All;
            Direction = ControlTransferDirection.Both;
        }

        [DefaultValue(InclusionMode.All)]
        public InclusionMode ScenariosMode { get; set; }

        MultiControlValue<PostScenario> _mcvScenarios;

        [
        Category("Transfer"),
        Editor(typeof(ControlIdCollectionEditor<PostScenarioIdLister>), typeof(UITypeEditor)), TypeConverter(typeof(MultiStringConverter))]
        public List<string> ScenarioIdList
        {
            get
            {
                return _mcvScenarios.IdList;
            }
            // Copies into the existing list instead of replacing it, so the list returned by the
            // getter stays the one the MultiControlValue uses; a null value throws from AddRange
            // after the list has been cleared.
            set
            {
                _mcvScenarios.IdList.Clear();
                _mcvScenarios.IdList.AddRange(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public List<PostScenario> Scenarios
        {
            get
            {
                return _mcvScenarios.ControlList;
            }
        }

        [DefaultValue(ControlTransferDirection.Both)]
        public ControlTransferDirection Direction { get; set; }
    }
}
