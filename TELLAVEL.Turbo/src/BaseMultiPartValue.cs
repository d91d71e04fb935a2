/*
 * Holds a value that can be read either as one string or as a list of parts, converting lazily
 * between the two. Reading ValueList splits the current string once and caches the list. Reading
 * Value joins that list back into the string and drops the cache. Setting Value also drops the
 * cache.
 */
using System.Collections.Generic;
using TELLAVEL.DotNetUtils;

public abstract class BaseMultiPartValue<T> {
	
	protected string _value;
	protected List<T> _valueList;
	public BaseMultiPartValue() {
		// Default separators that subclasses can use when splitting the string into parts.
		Separators = new string[] { ",", ";", "|", " " };
	}
	public string[] Separators { get; set; }
	/// <summary>
	/// Writing the list back before returning keeps edits made through ValueList, such as adding
	/// items. Clearing the list afterwards means the next ValueList read splits the freshly joined
	/// string.
	/// </summary>
	public virtual string Value { get { if (_valueList != null) { _value = GetValue(_valueList); NullifyLists(); } return _value; } set { _value = value; NullifyLists(); } }
	public virtual List<T> ValueList { get { if (_valueList == null) _valueList = new List<T>(GetValueList(Value)); return _valueList; } }

	protected abstract T[] GetValueList(string value);
	protected virtual void NullifyLists() { _valueList = null; }
	protected abstract string GetValue(List<T> valueList);
}
