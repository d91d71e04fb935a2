/*
 * A VList of controls kept in step with the owner's Controls collection: each added item is also
 * added to owner.Controls, and each removed item is removed from it.
 */
using System.Collections.Generic;
using System.Web.UI;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
	public class ControlCollection<T>: VList<T> where T:Control
	{
		public ControlCollection(Control owner)
		{
			_owner = owner;
		}

		Control _owner;

		public Control Owner
		{
			get { return _owner; }
		}

		protected override void OnItemAdded(T item)
		{
			base.OnItemAdded(item);
			_owner.Controls.Add(item);
		}

		protected override void OnItemRemoved(T item)
		{
			base.OnItemRemoved(item);
			_owner.Controls.Remove(item);
		}
	}
}
