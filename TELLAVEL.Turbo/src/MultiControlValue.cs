using System.Web.UI;
using System.Collections.Generic;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Allows for a multi control value.
	/// </summary>
	/// <typeparam name="T">Control type.</typeparam>
	public class MultiControlValue<T> where T : Control
	{
		/// <summary>
		/// At most one of the two lists is live at a time: reading one form converts from the other
		/// and drops the source.
		/// </summary>
		private List<T> _controls;
		private List<string> _ids;
		private Control _owner;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner">Control owning this property.</param>
		public MultiControlValue(Control owner)
		{
			// The owner is the starting point for resolving ids, so it must be inside the control
			// tree before ControlList is first read.
			_owner = owner;
		}


		/// <summary>
		/// Gets the control list.
		/// </summary>
		public List<T> ControlList
		{
			get
			{
				if (_controls == null)
				{
					// Filled aside and kept only once every id resolved, so a failed lookup leaves
					// the ids as they were.
					var controls = new List<T>();
					if (_ids != null)
					{
						foreach (string id in _ids)
						{
							// Ids are looked up from the owner, so a failed lookup depends on
							// where the owner sits in the tree.
							var ctrl = _owner.FindControlGlobal(id);
							if (ctrl == null)
								throw new TurboException(string.Format("Couldn't find control '{0}', looking from '{1}'.", id, _owner.UniqueID));
							var tc = ctrl as T;
							if (tc == null)
								throw new TurboException(string.Format("Control '{0}' found (looking from '{1}'), but it was a '{2}', instead of needed '{3}'.", id, _owner.UniqueID, ctrl.GetType().Name, typeof(T).Name));
							// Clearing the ids after resolution makes the control list the only
							// copy, so the same ids are never resolved twice.
							controls.Add(tc);
						}
						// Once the ids are resolved they are dropped, so any later edits are made
						// on the control list only.
						_ids = null;
					}
					_controls = controls;
				}
				return _controls;
			}
		}

		/// <summary>
		/// Gets the id list.
		/// </summary>
		public List<string> IdList
		{
			get
			{
				if (_ids == null)
				{
					_ids = new List<string>();
					if (_controls != null)
					{
						foreach (T ctrl in _controls)
						{
							// UniqueID is stored rather than ID so that the id can be found again
							// through the owner's global lookup.
							_ids.Add(ctrl.UniqueID);
						}
						// Dropping the controls makes the id list the only copy, so edits made
						// there are used the next time controls are resolved.
						_controls = null;
					}
				}
				return _ids;
			}
		}
	}
}
