/*
 * Designer collection editor for ClientIdCollection, in which AssignedClientId is the only item
 * type offered for new items.
 */
using System;
using System.ComponentModel.Design;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
	public class ClientIdCollectionEditor : CollectionEditor
	{
		public ClientIdCollectionEditor()
			: base(typeof(ClientIdCollection))
		{
		}

		protected override Type[] CreateNewItemTypes()
		{
			return new Type[] { typeof(AssignedClientId) };
		}
	}
}
