// Part of the backend stand-in (stubs/Backend, see README): stands in for the server's spot data, read from seed.spots.json.
using LanreVik.ServiceModel.DTO;
using DiscoveryItem = LanreVik.Db.DiscoveryItem;
using DiscoveryItemSpot = LanreVik.Db.DiscoveryItemSpot;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// The rows the spot pages read besides the spots, in the server's shapes: the lookup texts
    /// (Translation, by ItemType) and which spot has which (SpotTranslation: EntityId is the spot's
    /// id), the spots' images, maps and photos (file name in Imageurl, CDN reference), the tag
    /// periods, and the discovery items with their spots.
    /// </summary>
    public partial class Seed
    {
        public List<Translation> Translations { get; set; } = new List<Translation>();

        public List<SpotTranslation> SpotTranslations { get; set; } = new List<SpotTranslation>();

        public List<SpotImage> SpotImages { get; set; } = new List<SpotImage>();

        public List<SpotMap> SpotMaps { get; set; } = new List<SpotMap>();

        public List<SpotPhoto> SpotPhotos { get; set; } = new List<SpotPhoto>();

        public List<SpotTagPeriod> SpotTagPeriods { get; set; } = new List<SpotTagPeriod>();

        public List<DiscoveryItem> DiscoveryItems { get; set; } = new List<DiscoveryItem>();

        public List<DiscoveryItemSpot> DiscoveryItemSpots { get; set; } = new List<DiscoveryItemSpot>();
    }
}
