/*
 * SQLite key-value row, with Key as primary key, so one row per key.
 */
using SQLite;

namespace LanreVik.Models
{
	public class AppSetting
	{
		[PrimaryKey]
		public string Key { get; set; }
		public string Value { get; set; }
	}
}
