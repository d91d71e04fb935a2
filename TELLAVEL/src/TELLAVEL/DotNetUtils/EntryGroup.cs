/*
 * A tree node that holds its own entries plus child groups. Both lists are created with the object
 * and handed out as mutable lists.
 */
using System.Collections.Generic;

namespace TELLAVEL.DotNetUtils
{
	public class EntryGroup<T>
	{
		List<EntryGroup<T>> _subGroups = new List<EntryGroup<T>>();
		public List<EntryGroup<T>> SubGroups { get { return _subGroups; } }

		List<T> _entries = new List<T>();
		public List<T> Entries { get { return _entries; } }
	}
}
