/*
 * A spot's description, warning and particulars as text.
 */
namespace LanreVik.Models
{
	public class SpotInfo
	{
        public string Description { get; set; }
        public string Warning { get; set; }
        public string Particulars { get; set; }
    }
}
