/*
 * An image with its URL, detail URL and description.
 */
namespace LanreVik.Models
{
	public class Image
	{
		public string Url { get; set; }
		public string DetailUrl { get; set; }
		public string Description { get; set; }
	}
}
