namespace LanreVik.Models
{
	/// <summary>
	/// A dive spot as shown in lists and opened on the spot page; Location and Distance are
	/// display texts, Latitude and Longitude the position.
	/// </summary>
	public class Spot
	{
		public string Reference { get; set; }
		public string Name { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public string Location { get; set; }
		public string Distance { get; set; }
		public int Rating { get; set; }
		public string ImageUrl { get; set; }
		public string LargeImageUrl { get; set; }
		public bool IsPremium { get; set; }
		/// <summary>
		/// Whether the spot is among the user's favourites.
		/// </summary>
		public bool IsSaved { get; set; }
	}
}
