/*
 * A control collection of PostScenario items. It also registers each added item in
 * TPage.Current.AllScenarios and unregisters each removed one, skipping both steps when there is
 * no current page.
 */
using System.Collections.Generic;
using System.Web.UI;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
	public class ScenarioCollection: ControlCollection<PostScenario>
	{
		public ScenarioCollection(Control owner): base(owner)
		{

		}

		protected override void OnItemAdded(PostScenario item)
		{
			base.OnItemAdded(item);
			if (TPage.Current != null)
				TPage.Current.AllScenarios.Add(item);
		}

		protected override void OnItemRemoved(PostScenario item)
		{
			base.OnItemRemoved(item);
			if (TPage.Current != null)
				TPage.Current.AllScenarios.Remove(item);
		}
	}
}
