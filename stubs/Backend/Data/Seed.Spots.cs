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
    /// periods, the discovery items with their spots, and the spots with tides.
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

        public List<SpotTide> SpotTides { get; set; } = new List<SpotTide>();
    }

    /// <summary>
    /// A spot with tides: its mean water level and its two main tides (amplitude in cm, phase in
    /// degrees), its time zone (an IANA name), how many minutes after the computed turn the tide
    /// turns at the spot, how many minutes from the turn to enter the water (DiveAtHighTide,
    /// DiveAtLowTide) and what divers must know there.
    /// </summary>
    public class SpotTide
    {
        public string SpotReference { get; set; }
        public string TimeZone { get; set; }
        public double MeanLevel { get; set; }
        public double M2Amplitude { get; set; }
        public double M2Phase { get; set; }
        public double S2Amplitude { get; set; }
        public double S2Phase { get; set; }
        public int HighTideCorrection { get; set; }
        public int LowTideCorrection { get; set; }
        public int DiveAtHighTide { get; set; }
        public int DiveAtLowTide { get; set; }
        public string ExtraInfo { get; set; }
    }
}
