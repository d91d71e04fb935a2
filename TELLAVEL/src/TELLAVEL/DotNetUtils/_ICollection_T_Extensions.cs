using System.Collections.Generic;

namespace TELLAVEL.DotNetUtils
{
	public static class _ICollection_T_Extensions 
	{
		/// <summary>
		/// Each element is added one at a time through Add, so a collection that rejects duplicates
		/// or nulls throws partway through.
		/// </summary>
		public static void AddRange<T, T2>(this ICollection<T> This, IEnumerable<T2> list) where T2 : T
		{
			foreach(var el in list)
				This.Add(el);
		}

		/// <summary>
		/// Replaces the contents of the collection with the items of list, keeping the collection itself.
		/// </summary>
		public static void Assign<T, T2>(this ICollection<T> This, IEnumerable<T2> list) where T2 : T
		{
			This.Clear();
			This.AddRange(list);
		}
	}
}
