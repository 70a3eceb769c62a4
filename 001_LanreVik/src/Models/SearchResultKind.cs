/*
 * Lists search result kinds, with zero meaning not specified.
 */
namespace LanreVik.Models
{
    public enum SearchResultKind
    {
        /// <summary>
        /// Header takes int.MaxValue, well apart from the other values 0 through 9.
        /// </summary>
        Header = int.MaxValue,
        NotSpecified = 0,
        DiveSpot = 1,
        DiveLocation = 2,
        DiveLog = 3,
        Shop = 4,
        Region = 5,
        Country = 6,
        UserProfile = 7,
        Tag = 8,
        Territory = 9
    }
}
