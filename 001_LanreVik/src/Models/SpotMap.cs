namespace LanreVik.Models
{
	/// <summary>
	/// One map of a spot as shown on the spot page: Type names the kind of map. IsMapControl
	/// marks a live map rather than a picture.
	/// </summary>
	public class SpotMap
	{
		public string Url { get; set; }
		public string DetailUrl { get; set; }
		public string Type { get; set; }
		public bool IsMapControl { get; set; }
	}
}
