using System;
using System.ComponentModel.Design;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// Implements <see cref="TreeNodeCollection"/> editor.
	/// </summary>
	public class TreeNodeCollectionEditor : CollectionEditor
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TreeNodeCollectionEditor()
			: base(typeof(TreeNodeCollection))
		{
		}

		/// <summary>
		/// Implements <see cref="CollectionEditor"/>. 
		/// Returns <c>Type[]</c>) of availabe items.
		/// </summary>
		protected override Type[] CreateNewItemTypes()
		{
			// Only these node types are offered when adding items in the collection editor.
			return new Type[] {typeof(ExpansionNode), typeof(SelectionNode), typeof(HyperLinkNode), typeof(CheckBoxNode), typeof(TemplateNode)};
		}
	}
}
