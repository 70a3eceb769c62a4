using System.Collections.Generic;

namespace LanreVik.Uitiity
{
	public static class CollectionExtensions
	{
		/// <summary>
		/// True for a collection without items; a null collection throws.
		/// </summary>
		public static bool IsEmpty<T>(this ICollection<T> collection)
			=> collection.Count == 0;
	}
}
