// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's tide services.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// The tide routes: the water levels of a month (or year) at the tide planner's station and
    /// the spots with tides, computed by the store's TideTable.
    /// </summary>
    public class TideService : Service
    {
        public LanreVikStore Store { get; set; }

        public List<Tide> Get(GetTideListRequest request)
        {
            return Store.Tides.ForMonth(request.Year, request.Month);
        }

        public List<string> Get(GetSpotReferencesWithTideRequest request)
        {
            return Store.Tides.SpotReferences();
        }
    }
}
