/*
 * Splits a string value into parts on any of the Separators, dropping empty parts, and joins parts
 * back with a comma. For example, "a; b,,c" becomes "a", "b", "c" and is rejoined as "a,b,c".
 * Static helpers treat a list as either the included or the excluded items, depending on
 * InclusionMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELLAVEL.DotNetUtils;

public class MultiPartValue : BaseMultiPartValue<string> {

	// general value list functions
	public static void AddValue<T>(InclusionMode mode, IList<T> list, T value) {
		// In Include mode adding means appending the value if it is absent. Otherwise the list
		// holds exclusions, so adding removes the first match.
		if (mode == InclusionMode.Include) { foreach (var v in list) { if (object.Equals(v,value)) return; } list.Add(value); }
		else { foreach (var v in list) { if (object.Equals(v,value)) { list.Remove(v); return; } } }
	}
	public static void RemoveValue<T>(InclusionMode mode, IList<T> list, T value) {
		// The mirror of AddValue: Include removes the first match, while other modes append the
		// value when it is not already listed.
		if (mode == InclusionMode.Include) { foreach (var v in list) { if (object.Equals(v,value)) { list.Remove(v); return; } } }
		else { foreach (var v in list) { if (object.Equals(v,value)) { return; } } list.Add(value); }
	}
	public static bool IsIncluded<T>(InclusionMode mode, IEnumerable<T> list, T value) {
		// AtLeastOne (a TurboProgress's scenarios: it shows while one of them posts) takes the listed ones.
		foreach (var v in list) if (object.Equals(v, value)) return mode == InclusionMode.Include || mode == InclusionMode.AtLeastOne;
		// An unlisted value is included only in Exclude mode. For example, Exclude with list [a]
		// and value b gives true.
		return mode == InclusionMode.Exclude;
	}
	/// <summary>
	/// Include returns a copy of list. Any other mode returns the items of completeList that are
	/// not in list, in completeList order.
	/// </summary>
	public static IEnumerable<T> GetActiveList<T>(InclusionMode mode, IEnumerable<T> list, IEnumerable<T> completeList) {
		var result = new List<T>();
		if (mode == InclusionMode.Include) result.AddRange(list);
		else {
			foreach (var v in completeList) {
				var exclude = true;
				foreach (var l in list) {
					if (object.Equals(v, l)) { exclude = false; break; }
				}
				if (exclude) result.Add(v);
			}
		}
		return result;
	}

	protected override string[] GetValueList(string value) {
		// Null is treated as empty and yields an empty array.
		return (value ?? "").Split(Separators, StringSplitOptions.RemoveEmptyEntries);
	}

	protected override string GetValue(List<string> valueList) {
		// Always joins with a comma, whichever separators were used to split.
		return string.Join(",", valueList.ToArray());
	}
}
