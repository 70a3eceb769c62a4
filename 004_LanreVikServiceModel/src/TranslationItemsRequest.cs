/*
 * GET request for translation lists. It is answered by a response that holds one TranslationItem
 * list per lookup category, such as Access, Bottom, Certification, Current, Kind and Water.
 */
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.ServiceModel
{
    [Route("/translation/items", "GET")]
    public class TranslationItemsRequest : IReturn<TranslationItemsResponse>
    {
        /// <summary>
        /// IncludeSpots is read from the query string and is false when it is omitted.
        /// </summary>
        public bool IncludeSpots { get; set; }
    }

    /// <summary>
    /// Each category is its own list property, so adding a category means adding a property here.
    /// Any list the service does not fill stays null.
    /// </summary>
    public class TranslationItemsResponse
    {
        public List<TranslationItem> Access { get; set; }
        public List<TranslationItem> Bottom { get; set; }
        public List<TranslationItem> Certification { get; set; }
        public List<TranslationItem> Current { get; set; }
        public List<TranslationItem> Facilities { get; set; }

        public List<TranslationItem> Kind { get; set; }

        public List<TranslationItem> Life { get; set; }

        public List<TranslationItem> Parking { get; set; }

        public List<TranslationItem> OtherRecreation { get; set; }
        public List<TranslationItem> Suitability { get; set; }
        public List<TranslationItem> Tags { get; set; }
        public List<TranslationItem> Water { get; set; }
    }
}
