using ServiceStack;
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// Searches spots, regions, countries, shops, dive locations, dive logs and diver profiles for a
    /// term; each Exclude flag leaves one kind out, and Count limits the number of hits.
    /// </summary>
    [Route("/search", "GET", Summary = "Search spots, regions, shops, divers and dive logs")]
    public class SearchRequest : IReturn<List<SearchResult>>
    {
        public string Term { get; set; }
        public int Count { get; set; }
        public string Culture { get; set; }
        public bool ActiveOnly { get; set; }
        public bool SelectableOnly { get; set; }
        public bool ExcludeSpot { get; set; }
        public bool ExcludeShop { get; set; }
        public bool ExcludeCountry { get; set; }
        public bool ExcludeRegion { get; set; }
        public bool ExcludeDiveLog { get; set; }
        public bool ExcludeDiveLocation { get; set; }
        public bool ExcludeUserProfile { get; set; }
    }
}
