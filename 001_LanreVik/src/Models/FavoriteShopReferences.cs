/*
 * SQLite row holding one favorite shop reference, keyed by that reference.
 */
using SQLite;

namespace LanreVik.Models
{
	public class FavoriteShopReferences
	{
		[PrimaryKey]
		public string Reference { get; set; }
	}
}
