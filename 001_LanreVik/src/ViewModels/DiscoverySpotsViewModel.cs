/*
 * Lists the spots of one discovery item in pages of ten. The first page loads when Initialize
 * receives a DiscoveryItem, and FetchMoreCommand appends more. Every request carries the stored
 * item's Reference and the app's GPS coordinates, or nulls when no location is known, and HasGPS
 * records which case applied. Tapping a spot navigates to its page, and scrolling toggles a shadow
 * flag.
 */
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Uitiity;
using LanreVik.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using ServiceStack;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LanreVik.ViewModels
{
    public class DiscoverySpotsViewModel : BaseViewModel
    {
        IBackendService Backend => DependencyService.Get<IBackendService>();

        string title = string.Empty;
        DiscoveryItem discoveryItem;
        bool showShadow;
        /// <summary>
        /// Set on each refresh from whether App.GPSLocation exists.
        /// </summary>
        bool hasGps = false;

        public DiscoverySpotsViewModel()
        {
        }

        public bool ShowShadow
        {
            get { return showShadow; }
            set
            {
                SetProperty(ref showShadow, value);
            }
        }

        public override async Task Initialize(object parameter)
        {
            // The item is stored because FetchMoreCommand reuses its Reference for later pages.
            if (parameter is DiscoveryItem discoveryItem)
            {
                this.discoveryItem = discoveryItem;
                Title = discoveryItem.Title;
                await RefreshSpots();
            }
        }

        public bool HasGPS
        {
            get { return hasGps; }
            set
            {
                SetProperty(ref hasGps, value);
            }
        }

        async Task RefreshSpots()
        {

            IsBusy = true;
            try
            {
                // The discovery's spots, nearest first when the phone's location is known.
                HasGPS = App.GPSLocation != null;
                // Offset 0 and count 10, and the list is replaced rather than appended to.
                Spots.ReplaceRange(await Backend.GetDiscoverySpots(discoveryItem.Reference, App.GPSLocation?.Latitude, App.GPSLocation?.Longitude, 0, 10));
            }
            finally
            {
                IsBusy = false;
            }
        }




        public ObservableRangeCollection<Models.Spot> Spots { get; } = new ObservableRangeCollection<Models.Spot>();

        /// <summary>
        /// Passes the tapped spot as the SpotPage navigation parameter.
        /// </summary>
        public ICommand NavigateToSpotCommand => new Command<Models.Spot>(async (Models.Spot spot) =>
        {
            IsBusy = true;

            await App.NavigationService.NavigateTo(nameof(SpotPage), spot);

            IsBusy = false;
        },
        (Models.Spot Spot) => !IsBusy);

        public ICommand FetchMoreCommand => new Command(async () =>
        {
            IsBusy = true;
            // With 20 spots loaded, Spots.Count makes this request start at offset 20.
            try
            {
                // The next page of 10 after the spots shown.
                Spots.AddRange(await Backend.GetDiscoverySpots(discoveryItem.Reference, App.GPSLocation?.Latitude, App.GPSLocation?.Longitude, Spots.Count, 10));
            }
            finally
            {
                IsBusy = false;
            }
        },
            () => !IsBusy);


        public string Title { get => title; set => SetProperty(ref title, value); }

        public ICommand ScrolledCommand => new Command<ItemsViewScrolledEventArgs>((a) =>
        {
            // True once the list scrolls below its top, false again at offset 0.
            ShowShadow = a.VerticalOffset > 0;
        });
    }
}
