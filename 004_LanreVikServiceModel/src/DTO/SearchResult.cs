/*
 * One search hit: its kind, match type and score, title, location, ISO2 code, reference, territory
 * ids, image, description and creator.
 */
using System.Collections.Generic;

namespace LanreVik.ServiceModel.DTO
{
    public class SearchResult
    {
        public SearchResultKind Kind { get; set; }

        public MatchType MatchType { get; set; }

        public string Title { get; set; }

        public double Score { get; set; }

        public GeoLocation Location { get; set; }

        public string ISO2 { get; set; }

        public string Reference { get; set; }

        public int? TerritoryId { get; set; }

        public List<int> TerritoryIds { get; set; }

        public string ImageUrl { get; set; }

        public string Description { get; set; }

        public ProfileSmall Creator { get; set; }
        

        /// <summary>
        /// Compact text for logs and debugging. It shows only Kind, MatchType, Score and the quoted
        /// Title; Reference, location and the other fields are left out.
        /// </summary>
        public override string ToString()
        {
            return $"Kind: {Kind}, MatchType: {MatchType}, Score: {Score}, Title: '{Title}'";
        }
    }
}
