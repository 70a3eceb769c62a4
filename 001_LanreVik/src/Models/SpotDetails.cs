/*
 * Descriptive details of a dive spot, from tide, visibility and current to access, facilities,
 * depth, bottom, life and an emergency number. Every field is free text, so values such as Depth
 * or WalkingDistance are neither parsed nor checked here.
 */
namespace LanreVik.Models
{
	public class SpotDetails
	{
        public string Description { get; set; }
        public string Tide { get; set; }
		public string Visibility { get; set; }
		public string Current { get; set; }
		public string WalkingDistance { get; set; }
		public string AverageVisibility { get; set; }
		public string Address { get; set; }
		public string Nicknames { get; set; }
		public string Parking { get; set; }
		public string Suitability { get; set; }
		public string Permit { get; set; }
		public string Access { get; set; }
		public string Facilities { get; set; }
		public string Water { get; set; }
		public string DiveKind { get; set; }
		public string Depth { get; set; }
		public string Bottom { get; set; }
		public string Life { get; set; }
		public string OtherRecreation { get; set; }
		public string EmergencyNumber { get; set; }
	}
}
