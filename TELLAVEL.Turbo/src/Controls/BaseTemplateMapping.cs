/*
 * Base for rules that choose a TreeView node template by TemplateId for a given level, each with a
 * Weight.
 */
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls {
	public abstract class BaseTemplateMapping {
		public string TemplateId { get; set; }
		public abstract int Weight { get; }
		public abstract NodeTemplate GetTemplate(TreeView treeView, int level);
	}

}
