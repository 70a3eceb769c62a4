using System.Collections.Generic;

namespace LanreVik.Uitiity
{
	/// <summary>
	/// An ObservableCollection that adds, removes or replaces many items with one change
	/// notification (AddRange, ReplaceRange), as MvvmHelpers' collection does.
	/// </summary>
	public class ObservableRangeCollection<T> : MvvmHelpers.ObservableRangeCollection<T>
	{
		public ObservableRangeCollection()
		{
		}

		public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
		{
		}
	}
}
