// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's tide services.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// The tide routes: the water levels of a month (or year) at the tide planner's station, a
    /// spot's tides of a day and the spots with tides, computed by the store's TideTable.
    /// </summary>
    public class TideService : Service
    {
        public LanreVikStore Store { get; set; }

        public List<Tide> Get(GetTideListRequest request)
        {
            return Store.Tides.ForMonth(request.Year, request.Month);
        }

        /// <summary>
        /// The spot's high and low tides on the day (the spot page's); null (no content) when
        /// the spot has none.
        /// </summary>
        public List<Tide> Get(GetValidTideByDateRequest request)
        {
            return Store.Tides.ForDate(new DateTime(request.Year, request.Month, request.Day), request.SpotReference);
        }

        public List<string> Get(GetSpotReferencesWithTideRequest request)
        {
            return Store.Tides.SpotReferences();
        }
    }
}
