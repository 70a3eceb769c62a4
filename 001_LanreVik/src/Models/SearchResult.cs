/*
 * One search hit; its Kind selects the list template it is shown with, and HasImageUrl is stored
 * separately, not derived from ImageUrl.
 */
namespace LanreVik.Models
{
	public class SearchResult
	{
		public string Reference { get; set; }
		public SearchResultKind Kind { get; set; }
		public MatchType MatchType { get; set; }
		public string Text { get; set; }
		public string Description { get; set; }
		public string ImageUrl { get; set; }
		public bool HasImageUrl { get; set; }
	}
}
