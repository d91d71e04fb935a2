/*
 * A JsonPropertyDefinition limited to list types through the IList constraint. It passes its
 * arguments straight to the base and adds no behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls {
	public class ListJsonPropertyDefinition<T> : JsonPropertyDefinition<T>  where T : class, IJsonCompatible, IList, new() {
		public ListJsonPropertyDefinition(string name, string shortName, T defaultValue = null) : base(name, shortName, defaultValue) { }
	}

}
