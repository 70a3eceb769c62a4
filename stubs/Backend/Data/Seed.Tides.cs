// Part of the backend stand-in (stubs/Backend, see README): stands in for the server's tide data, read from seed.tides.json.
namespace LanreVik.Backend.Data
{
    public partial class Seed
    {
        /// <summary>
        /// The tide stations; the first is the one whose water levels the month list gives.
        /// </summary>
        public List<TideStation> TideStations { get; set; } = new List<TideStation>();

        /// <summary>
        /// The spots with tides: which station they follow and how.
        /// </summary>
        public List<TideSpot> TideSpots { get; set; } = new List<TideSpot>();
    }

    /// <summary>
    /// A tide station: its water level in cm against NAP is MeanLevel plus the sum of its harmonic
    /// constituents, each A cos(Speed t - Phase), t in hours since Epoch (UTC).
    /// </summary>
    public class TideStation
    {
        public string Name { get; set; }
        /// <summary>
        /// The time zone of the station's tide times (an IANA name).
        /// </summary>
        public string TimeZone { get; set; }
        public DateTime Epoch { get; set; }
        public int MeanLevel { get; set; }
        public List<TideConstituent> Constituents { get; set; } = new List<TideConstituent>();
    }

    public class TideConstituent
    {
        public string Name { get; set; }
        /// <summary>
        /// Degrees per hour.
        /// </summary>
        public double Speed { get; set; }
        /// <summary>
        /// Centimetres.
        /// </summary>
        public double Amplitude { get; set; }
        /// <summary>
        /// Degrees, at Epoch.
        /// </summary>
        public double Phase { get; set; }
    }

    /// <summary>
    /// A spot whose tides are its station's, turned HighTideCorrection or LowTideCorrection
    /// minutes later; DiveAtHighTide and DiveAtLowTide are the minutes from the turn to enter the
    /// water, ExtraInfo what divers must know there.
    /// </summary>
    public class TideSpot
    {
        public string SpotReference { get; set; }
        public string Station { get; set; }
        public int HighTideCorrection { get; set; }
        public int LowTideCorrection { get; set; }
        public int DiveAtHighTide { get; set; }
        public int DiveAtLowTide { get; set; }
        public string ExtraInfo { get; set; }
    }
}
