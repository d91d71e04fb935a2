/*
 * Dictionary mapping string keys to property definitions, the type returned by a control's
 * ClientProperties.
 */
using System.Runtime.Versioning;
using System.Collections.Generic;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo
{
	public class Properties : Dictionary<string, BasePropertyDefinition>
	{
	}
}
