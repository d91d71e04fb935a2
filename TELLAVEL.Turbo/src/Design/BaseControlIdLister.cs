using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using TELLAVEL.Web.Utils;
using System.ComponentModel.Design;
using TELLAVEL.Turbo.Controls;
namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// Base class for control ID selectors.
	/// </summary>
	public abstract class BaseControlIdLister
	{
		/// <summary>
		/// Gets the control ID list.
		/// </summary>
		/// <param name="startingPoint">The control from which the search is started.</param>
		/// <returns>The IDs of the matching controls.</returns>
		public virtual string[] GetControlIdList(Control startingPoint) {
			List<string> res = new List<string>();
			this.AddIds(res, startingPoint);
			return res.ToArray();
		}

		/// <summary>
		/// Gets the scope to which to limit the listing of control IDs.
		/// </summary>
		/// <value>The scope.</value>
		protected virtual ControlIdListingScope Scope {
			get {
				return ControlIdListingScope.Local;
			}
		}
		/// <summary>
		/// Fills the given destination list with the listed controls.
		/// </summary>
		/// <param name="res">The collection to fill.</param>
		/// <param name="startingPoint">The component from which the search is started.</param>
		protected virtual void AddIds(List<string> res, Control startingPoint) {
			// Scope is a flag set, so Local and Global can both apply and the same control may
			// then be listed twice, first by ID and then by UniqueID.
			if ((Scope & ControlIdListingScope.Local) == ControlIdListingScope.Local) { 
				// Local naming container scope
				res.AddRange(GetControlIdList_Fill(startingPoint, startingPoint.NamingContainer, true, c => c.ID));
			}
			if ((Scope & ControlIdListingScope.Global) == ControlIdListingScope.Global) { 
				// Global (page) scope
				res.AddRange(this.GetControlIdList_Fill(startingPoint, startingPoint.Page, false, c => c.UniqueID));
			}
		}
		/// <summary>
		/// Skips the referring control itself and controls with no ID. In local mode only direct
		/// children of the root's naming container qualify, so IDs are unique there. The result is
		/// sorted case-insensitively for display.
		/// </summary>
		private List<string> GetControlIdList_Fill(Control referringControl, Control rootControl, bool localOnly, Func<Control, string> idSelector) {
			List<string> res = new List<string>();
			rootControl.ForEachRecursive(c => {
				// A control cannot usefully refer to itself, and controls with no ID cannot be
				// referenced at all.
				if (c == referringControl || string.IsNullOrEmpty(c.ID))
					return;
				if (localOnly && c.NamingContainer != rootControl)
					return;
				if (ControlMatches(c))
					res.Add(idSelector(c));
			});
			res.Sort(StringComparer.OrdinalIgnoreCase);
			return res;
		}
		/// <summary>
		/// Determines whether the specified control matches the filter defined in this class.
		/// </summary>
		/// <param name="c">The control to examine.</param>
		/// <returns>
		/// 	<c>true</c> if the specified control matches; otherwise, <c>false</c>.
		/// </returns>
		protected abstract bool ControlMatches(Control c);
	}
}
