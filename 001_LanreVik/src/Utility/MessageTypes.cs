/*
 * Holds string message keys, each equal to its own constant name through nameof, which view models
 * pass to MessagingCenter.Send; the tide planner home view model sends HideTidePlanner.
 */
namespace LanreVik.Utility
{
    public class MessageTypes
    {
        public const string SpotSaved = nameof(SpotSaved);
        public const string ShowSpotLogs = nameof(ShowSpotLogs);
        public const string ShowFavoriteDiveSpots = nameof(ShowFavoriteDiveSpots);
        public const string GpsAvailable = nameof(GpsAvailable);
        public const string HideTidePlanner = nameof(HideTidePlanner);
        public const string RefreshData = nameof(RefreshData);
    }
}
