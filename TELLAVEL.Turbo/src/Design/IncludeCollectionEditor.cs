using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// Collection editor for Manager.Includes; ScriptFileInclude is the only include type that can be
	/// created without arguments.
	/// </summary>
	public class IncludeCollectionEditor : CollectionEditor
	{
		public IncludeCollectionEditor()
			: base(typeof(List<BaseInclude>))
		{
		}

		protected override Type[] CreateNewItemTypes()
		{
			return new Type[] { typeof(ScriptFileInclude) };
		}
	}
}
