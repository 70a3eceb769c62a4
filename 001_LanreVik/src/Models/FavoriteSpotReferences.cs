/*
 * SQLite row holding one favorite spot reference, keyed by that reference.
 */
using SQLite;

namespace LanreVik.Models
{
	public class FavoriteSpotReferences
	{
		[PrimaryKey]
		public string Reference { get; set; }
	}
}
