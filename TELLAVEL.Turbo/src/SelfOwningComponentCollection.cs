using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using TELLAVEL.DotNetUtils;
namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Defines a Turbo collection whose items hold a reference to the collection that they reside in. The reference is set when an item is added and cleared when it is removed.
	/// </summary>
	/// <typeparam name="T">The type of the items.</typeparam>
	public class SelfOwningComponentCollection<T> : VList<T>, ISubComponent<SelfOwningComponentCollection<T>>
		where T : IAddedSubComponent<SelfOwningComponentCollection<T>>
	{
		/// <summary>
		/// Items point to this collection, so the collection acts as its own owner.
		/// </summary>
		public SelfOwningComponentCollection() {
			
		}
		public SelfOwningComponentCollection<T> Owner {
			get {
				return this;
			}
		}
		protected override void OnItemAdded(T item) {
			base.OnItemAdded(item);
			// Runs after the base handler, so the base has finished processing the item before it
			// is attached to this collection.
			item.Owner = this.Owner;
		}
		protected override void OnItemRemoved(T item) {
			base.OnItemRemoved(item);
			// Detaches the removed item so it no longer refers to a collection it is no longer in.
			item.Owner = null;
		}
	}

}
