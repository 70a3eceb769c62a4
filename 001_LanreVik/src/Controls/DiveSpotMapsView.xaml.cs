/*
 * A MAUI view that holds a bindable collection of spot maps and a location, and opens a photo
 * browser over the maps when one of its images is tapped. Changes to either property call
 * UpdateDisplay, whether they come through a binding's change callback or the CLR setter.
 * UpdateDisplay starts LoadAsync without waiting for it.
 */
using LanreVik.Db;
using LanreVik.Models;
using FFImageLoading.Maui;
using Microsoft.Maui.Devices.Sensors;
using SQLite;
using System.Collections.ObjectModel;
using Location = Microsoft.Maui.Devices.Sensors.Location;
using Microsoft.Maui.Controls;

namespace LanreVik.Controls
{
    public partial class DiveSpotMapsView : ContentView
    {
        /// <summary>
        /// TwoWay lets changes made here flow back to the bound source. The callback refreshes on
        /// binding updates, which call SetValue directly and skip the CLR setter.
        /// </summary>
        public static readonly BindableProperty MapsProperty =
            BindableProperty.Create(
                nameof(Maps),
                typeof(ObservableCollection<SpotMap>),
                typeof(DiveSpotMapsView),
                defaultValue: new ObservableCollection<SpotMap>(),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((DiveSpotMapsView)b).UpdateDisplay());

        public static readonly BindableProperty LocationProperty =
            BindableProperty.Create(
                nameof(Location),
                typeof(Location),
                typeof(DiveSpotMapsView),
                defaultValue: new Location(),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((DiveSpotMapsView)b).UpdateDisplay());

        public ObservableCollection<SpotMap> Maps
        {
            get => (ObservableCollection<SpotMap>)GetValue(MapsProperty);
            set
            {
                // When the value differs, SetValue already runs the propertyChanged callback, so
                // setting through this property calls UpdateDisplay twice.
                SetValue(MapsProperty, value);
                UpdateDisplay();
            }
        }

        public Location Location
        {
            get => (Location)GetValue(LocationProperty);
            set
            {
                SetValue(LocationProperty, value);
                UpdateDisplay();
            }
        }

        private void UpdateDisplay()
        {
            // The task is discarded, so the setter returns without waiting for the load.
            _ = LoadAsync();
        }

        private async Task LoadAsync()
        {
            // Yielding here lets the rest of the method run after the caller has returned.
            await Task.Delay(1);
            if (Maps != null)
            {
                int rcount = Maps.Count;
            }
        }

        public ObservableCollection<SpotMap> MapsData { get; set; } = new ObservableCollection<SpotMap>();
        public DiveSpotMapsView()
        {
            this.InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var img = ((sender as Microsoft.Maui.Controls.Image)?.Source as UriImageSource).Uri.OriginalString;
            // The tapped image's URI is matched against each map's Url. With maps A, B and C,
            // tapping B gives index 1.
            var index = Maps.IndexOf(Maps.FirstOrDefault(a => a.Url == img));
            // Each photo uses DetailUrl when it is non-null, otherwise Url. The maps keep their
            // order, so the index still points at the tapped map.
            var photos = Maps.Select(a => new Photo() { URL = a.DetailUrl ?? a.Url, Title = string.Empty }).ToList();
            var photoBrowser = new PhotoBrowser
            {
                Photos = photos,
                StartIndex = index
            };
            photoBrowser.Show();
        }
    }
}
