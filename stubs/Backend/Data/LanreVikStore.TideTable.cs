// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's tide tables.
namespace LanreVik.Backend.Data
{
    public partial class LanreVikStore
    {
        private TideTable tides;

        /// <summary>
        /// The tides of the seed's tide stations and spots, computed when asked.
        /// </summary>
        public TideTable Tides => tides ??= new TideTable(Seed.TideStations, Seed.TideSpots);
    }
}
