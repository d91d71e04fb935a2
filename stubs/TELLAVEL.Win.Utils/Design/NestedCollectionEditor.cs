// Stand-in for the maker's design-time library TELLAVEL.Win.Utils, written from 003's callers.
using System;
using System.ComponentModel.Design;

namespace TELLAVEL.Win.Utils.Design
{
	/// <summary>
	/// Collection editor for a collection whose items hold collections of their own (PropertyPair.Children).
	/// </summary>
	public class NestedCollectionEditor : CollectionEditor
	{
		public NestedCollectionEditor(Type type)
			: base(type)
		{
		}
	}
}
