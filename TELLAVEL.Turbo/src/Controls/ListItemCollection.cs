using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using System.ComponentModel.Design;
using System.Security;
namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Represents a collection of <see cref="ListItem"/> objects, commonly used by list-bound server controls.
	/// </summary>
	/// <seealso cref="ControlOwnedSelfOwningComponentCollection&lt;ListItem, IListControl&gt;" /><seealso cref="IJsonCompatible" />
	public class ListItemCollection : ControlOwnedSelfOwningComponentCollection<ListItem, IListControl>, IJsonCompatible, ICloneable, IAddedSubComponent<TControl>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ListItemCollection"/> class.
		/// </summary>
		public ListItemCollection() {

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ListItemCollection"/> class from an existing collection.
		/// </summary>
		/// <param name="lic">The collection whose items are copied.</param>
		public ListItemCollection(ListItemCollection lic) {
			// Fresh lookup tables must exist before AddRange, because each added item is indexed
			// through OnItemAdded.
			this._itemsByText = new Dictionary<string, ListItem>();
			this._itemsByValue = new Dictionary<string, ListItem>();
			this.AddRange(lic);
		}
		#region Faster searching
		/// <summary>
		/// Lookup tables keyed by exact, case-sensitive text and value. With duplicate keys the
		/// item added last wins. Items with empty text or value are not indexed, so they cannot be
		/// found this way.
		/// </summary>
		internal Dictionary<string, ListItem> _itemsByText = new Dictionary<string, ListItem>();
		internal Dictionary<string, ListItem> _itemsByValue = new Dictionary<string, ListItem>();
		/// <summary>
		/// Returns a <see cref="ListItem"/> that has an instance-specific <see cref="ListItem.Text"/>, as specified by the <i>text</i> parameter. An instance-specific text is not the same as a text declared for a data-bound property that might be contained in a <see cref="ListItem"/> object.
		/// </summary>
		/// <param name="text">The text value of the <see cref="ListItem"/> that is to be returned.</param>
		/// <returns>A <see cref="ListItem"/> that has the specified <see cref="ListItem.Text"/>.</returns>
		public ListItem FindByText(string text) {
			// Returns null for an unknown text. A null argument makes the Dictionary lookup throw.
			if(_itemsByText.ContainsKey(text) == false) {
				return null;
			}
			return _itemsByText[text];
		}
		/// <summary>
		/// Returns a <see cref="ListItem"/> that has an instance-specific <see cref="ListItem.Value"/>, as specified by the <i>value</i> parameter. An instance-specific value is not the same as a value declared for a data-bound property that might be contained in a <see cref="ListItem"/> object.
		/// </summary>
		/// <param name="value">The value of the <see cref="ListItem"/> that is to be returned.</param>
		/// <returns>A <see cref="ListItem"/> that has the specified value.</returns>
		public ListItem FindByValue(string value) {
			if(_itemsByValue.ContainsKey(value) == false) {
				return null;
			}
			return _itemsByValue[value];
		}
		/// <private/>
		public object Clone() {
			// Builds a new collection holding the same ListItem instances; the items themselves
			// are not copied.
			return new ListItemCollection(this);
		}

		/// <inheritdoc/>
		protected override void OnItemAdded(ListItem item) {
			base.OnItemAdded(item);
			if(string.IsNullOrEmpty(item.Text) == false) {
				// The indexer overwrites, so duplicate texts leave the latest item in the table.
				this._itemsByText[item.Text] = item;
			}
			if(string.IsNullOrEmpty(item.Value) == false) {
				this._itemsByValue[item.Value] = item;
			}
		}

		/// <inheritdoc/>
		protected override void OnItemRemoved(ListItem item) {
			base.OnItemRemoved(item);
			// Removes a key only while it maps to this item, so another item with the same text
			// stays found. Changes to an item's Text or Value after it was added are never picked
			// up, so the tables can go stale.
			if(string.IsNullOrEmpty(item.Text) == false && FindByText(item.Text) == item) {
				_itemsByText.Remove(item.Text);
			}
			if(string.IsNullOrEmpty(item.Value) == false && FindByValue(item.Value) == item) {
				_itemsByValue.Remove(item.Value);
			}
		}
		#endregion
		#region IJsonCompatible Members

		bool IJsonSerializable.IsDirty {
			get {
				// Only a non-empty collection is serialized.
				return Count > 0;
			}
		}

		void IJsonSerializable.Serialize(JsonWriter jw) {
			(this as IJsonSerializable).SerializeArray(jw);
		}

		void IJsonSerializable.SerializeContents(JsonWriter jw) {
			foreach(var litem in this) {
				((IJsonSerializable)litem).Serialize(jw);
			}
		}

		void IJsonDeserializable.Deserialize(IJsonReader jr) {
			(this as IJsonDeserializable).DeserializeArray(jr);
		}

		/// <summary>
		/// Each array element becomes a new ListItem appended in order, and indexed through
		/// OnItemAdded.
		/// </summary>
		void IJsonDeserializable.DeserializeContent(IJsonReader jr, string propShortName) {
			var item = new ListItem();
			((IJsonDeserializable)item).Deserialize(jr);
			this.Add(item);
		}

		#endregion
		#region IAddedSubComponent<TControl> Members

		/// <summary>
		/// Routes the owner through the inner interface, so TControl must also be an
		/// ISubComponent&lt;IListControl&gt; or the cast throws.
		/// </summary>
		TControl IAddedSubComponent<TControl>.Owner {
			set {
				(this as IAddedSubComponent<ISubComponent<IListControl>>).Owner = (ISubComponent<IListControl>) value;
			}
		}

		#endregion
		#region ISubComponent<TControl> Members

		TControl ISubComponent<TControl>.Owner {
			get {
				return (TControl) (this as ISubComponent<ISubComponent<IListControl>>).Owner;
			}
		}

		#endregion
	}

}
