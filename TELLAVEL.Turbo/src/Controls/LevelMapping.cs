/*
 * Applies only to nodes at exactly Level, returning the template with TemplateId there and null at
 * any other level. Its Weight is a fixed 1000.
 */
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls {
	public class LevelMapping : BaseTemplateMapping {
		public int Level { get; set; }
		public override int Weight { get { return 1000; } }
		public override NodeTemplate GetTemplate(TreeView treeView, int level) {
			return Level == level ? treeView.GetTemplateById(TemplateId) : null ;
		}
	}

}
