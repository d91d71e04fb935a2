using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// A list that tells its subclasses of every item added to it or removed from it.
	/// </summary>
	public class VList<T> : Collection<T>
	{
		protected virtual void OnItemAdded(T item) { }

		protected virtual void OnItemRemoved(T item) { }

		/// <summary>
		/// Adds the item unless the list holds it already.
		/// </summary>
		public void Ensure(T item)
		{
			if (!Contains(item))
				Add(item);
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			OnItemAdded(item);
		}

		protected override void SetItem(int index, T item)
		{
			T old = this[index];
			base.SetItem(index, item);
			OnItemRemoved(old);
			OnItemAdded(item);
		}

		protected override void RemoveItem(int index)
		{
			T item = this[index];
			base.RemoveItem(index);
			OnItemRemoved(item);
		}

		protected override void ClearItems()
		{
			var items = new List<T>(this);
			base.ClearItems();
			foreach (T item in items)
				OnItemRemoved(item);
		}
	}
}
