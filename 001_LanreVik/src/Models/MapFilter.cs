/*
 * SQLite row recording whether the map filter with this key is enabled.
 */
using SQLite;

namespace LanreVik.Models
{
	public class MapFilter
	{
		[PrimaryKey]
		public string Key { get; set; }
		public bool Enabled { get; set; }
	}
}
