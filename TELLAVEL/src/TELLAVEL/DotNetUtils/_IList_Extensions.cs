using System.Collections;

namespace TELLAVEL.DotNetUtils
{
	public static class _IList_Extensions
	{
		/// <summary>
		/// Adds the items one at a time, in order.
		/// </summary>
		public static void AddRange(this IList This, IEnumerable items)
		{
			foreach (var item in items)
				This.Add(item);
		}
	}
}
