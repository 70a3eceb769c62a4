/*
 * Navigation parameters for a dive log page; UserId is nullable and defaults to null.
 */
namespace LanreVik.Models
{
	public class DiveLogPageParameters
	{
		public string SpotReference { get; set; }
		public string SpotName { get; set; }
		public int? UserId { get; set; }
	}
}
