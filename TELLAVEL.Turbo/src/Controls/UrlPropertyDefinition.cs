/*
 * A string property definition for URLs. A null or empty value is serialised as "", and any other
 * value is passed through Link.AddHrefAttribute_ResolveHref with the owning control before it is
 * written.
 */
using System;
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Controls
{
	public class UrlPropertyDefinition : PropertyDefinition<string>
	{
		public UrlPropertyDefinition(string name, string shortName, string defaultValue = null)
			: base(name, shortName, defaultValue)
		{
		}
		protected override void DoSerializeValue(TControl control, JsonWriter jw)
		{
			if (String.IsNullOrEmpty(GetValue(control)))
			{
				jw.Value("");
			}
			else
			{
				jw.Value(Link.AddHrefAttribute_ResolveHref(control, GetValue(control)));
			}
		}
	}
}
