using System;
using System.Collections.Generic;
using System.Web.UI;
using TELLAVEL.Web.Utils;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// Gets a list of validation groups.
	/// </summary>
	public class ValidationGroupLister : BaseValidationGroupLister
	{
		/// <summary>
		/// Gets a list of validation groups.
		/// </summary>
		/// <param name="startingPoint">Starting control.</param>
		/// <returns>Validation group list.</returns>
		public override string[] GetValidationGroupList(Control startingPoint)
		{
			List<string> valGroups = new List<string>();
			startingPoint.Page.ForEachRecursive<BaseValidator>(delegate(BaseValidator v)
			{
				// Empty group names are skipped and duplicates are kept out, so each named group
				// shows up once in the order first found.
				if (!string.IsNullOrEmpty(v.Group) && !valGroups.Contains(v.Group))
					valGroups.Add(v.Group);
			});
			return valGroups.ToArray();
		}
	}
}
