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
            if (parameter is DiscoveryItem discoveryItem)
            {
                this.discoveryItem = discoveryItem;
                Title = discoveryItem.Title;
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

            // Not awaited; IsBusy is cleared about two seconds later on a background thread.
            Task.Run(async () =>
            {
                await Task.Delay(2000);
                IsBusy = false;
            });
        }




        public ObservableRangeCollection<Models.Spot> Spots { get; } = new ObservableRangeCollection<Models.Spot>();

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

            // Placeholder for paging: it only keeps IsBusy set for about two seconds, which blocks
            // repeated fetches.
            Task.Run(async () =>
            {
                await Task.Delay(2000);
                IsBusy = false;
            });

            
        },
            () => !IsBusy);


        public string Title { get => title; set => SetProperty(ref title, value); }

        public ICommand ScrolledCommand => new Command<ItemsViewScrolledEventArgs>((a) =>
        {
            // The shadow is shown whenever the list is scrolled away from the top.
            ShowShadow = a.VerticalOffset > 0;
        });
    }
}
