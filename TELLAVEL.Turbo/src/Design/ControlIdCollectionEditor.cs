/*
 * Collection editor for control IDs, whose options come from ControlIdOptionsProvider<T>. It also
 * handles collections of controls. GetStringList turns them into the IDs of the non-null controls,
 * and SetValue refills a non-string IList with the controls found by those IDs under the edited
 * instance. Everything else falls back to the base editor.
 */
using System;
using System.Runtime.Versioning;
using TELLAVEL.Win.Utils.Design;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.Turbo;
using System.Collections;

namespace TELLAVEL.Turbo.Design
{
	public class ControlIdCollectionEditor<T> : StringCollectionEditor<ControlIdOptionsProvider<T>> where T : BaseControlIdLister, new()
	{
		protected override string[] GetStringList(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			var ctrlCollection = value as IEnumerable<Control>;
			if(ctrlCollection != null)
			{
				return ctrlCollection.Where(c => c != null).Select(c => c.ID).ToArray();
			}

			return base.GetStringList(context, provider, value);
		}

		protected override object SetValue(ITypeDescriptorContext context, IServiceProvider provider, object value, string[] p)
		{
			if(!(value is IList<string>))
			{
				var list = value as IList;
				var owner = (context == null ? null : context.Instance) as Control;
				if(list != null && owner != null)
				{
					list.Clear();

					foreach(var id in p)
					{
						// FindControl can return null for an ID it doesn't find, and that null is
						// added as well; GetStringList skips null entries when reading back.
						list.Add(owner.FindControl(id));
					}

					return list;
				}
			}

			return base.SetValue(context, provider, value, p);
		}
	}
}
