// Stand-in for Mapsui and Mapsui.UI.Maui (not served here). A real MapView draws map tiles; here
// it is a plain view that holds what it would show (whether it shows the satellite
// picture, and its pins), for the host to print; ClickPin is what a tap on a pin does.
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;

namespace Mapsui
{
    public class Map
    {
        public bool IsSatellite { get; set; }
    }
}

namespace Mapsui.UI.Maui
{
    public readonly struct Position
    {
        public Position(double latitude, double longitude)
        {
        }
    }

    /// <summary>
    /// A marker on the map; Tag is the app's own.
    /// </summary>
    public class Pin
    {
        public Position Position { get; set; }
        public string Label { get; set; }
        public object Tag { get; set; }
    }

    public class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }
    }

    public class MapView : ContentView
    {
        public Map Map { get; } = new Map();

        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public event EventHandler<PinClickedEventArgs> PinClicked;

        /// <summary>
        /// The user tapped the pin.
        /// </summary>
        public void ClickPin(Pin pin)
        {
            PinClicked?.Invoke(this, new PinClickedEventArgs(pin));
        }

        public void CenterOn(Position position)
        {
        }
    }
}
