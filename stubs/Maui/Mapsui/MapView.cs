// Stand-in for Mapsui and Mapsui.UI.Maui (not served here). A real MapView draws map tiles; here
// it is a plain view that holds what it would show (its centre and whether it shows the
// satellite picture), for the host to print.
using Microsoft.Maui.Controls;

namespace Mapsui
{
    public class Map
    {
        public double CenterLatitude { get; set; }
        public double CenterLongitude { get; set; }
        public bool IsSatellite { get; set; }
    }
}

namespace Mapsui.UI.Maui
{
    public readonly struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class MapView : ContentView
    {
        public Map Map { get; set; } = new Map();

        public void CenterOn(Position position)
        {
            Map.CenterLatitude = position.Latitude;
            Map.CenterLongitude = position.Longitude;
        }
    }
}
