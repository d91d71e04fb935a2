/*
 * A copy of a post scenario placed next to its source under the id suffix "_Current". IsSame
 * treats the copy and the original as the same scenario.
 */
using System.Web.UI;
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo
{
	internal class CurrentPostScenario : PostScenario
	{
		private PostScenario _original;
		public CurrentPostScenario(PostScenario source) : base(source)
		{
			_original = source;
			// Constructing this adds it to the source's parent, so the source must already have a
			// Parent.
			source.Parent.Controls.Add(this);
			ID = source.ID + "_Current";
		}

		public PostScenario Original
		{
			get { return _original; }
		}
		public override bool IsSame(PostScenario that)
		{
			return _original == that || this == that;
		}
	}
}
