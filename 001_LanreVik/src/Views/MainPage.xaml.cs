/*
 * Tabbed root page that keeps the navigation service's MainPage pointed at the selected tab and
 * switches tabs when view models send messages. It registers the first tab during construction and
 * updates the service on every tab change.
 */
using LanreVik.Resx;
using LanreVik.ViewModels;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace LanreVik.Views
{
    public partial class MainPage : Microsoft.Maui.Controls.TabbedPage
    {
        public MainPage()
        {
            InitializeComponent();

            // Registers the initial tab, because OnCurrentPageChanged has not fired yet.
            App.NavigationService.MainPage = CurrentPage;

            MessagingCenter.Subscribe<SpotViewModel>(this, "ShowSpotLogs", (user) =>
            {
                CurrentPage = logBookPage;
            });

            // Subscriptions are keyed by sender type, so the second sender of "ShowSpotLogs" needs
            // its own.
            MessagingCenter.Subscribe<AddDiveLogViewModel>(this, "ShowSpotLogs", (user) =>
            {
                CurrentPage = logBookPage;
            });
            MessagingCenter.Subscribe<SavedSpotsViewModel>(this, "ShowFavoriteDiveSpots", (user) =>
            {
                CurrentPage = favoriteDiveSpotsPage;
            });
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // Keeps the service's MainPage referring to whichever tab is currently selected.
            App.NavigationService.MainPage = CurrentPage;
        }


        public void ShowAddDiveLog()
        {
            App.NavigationService.ShowModal("AddDiveLogPage", null);
        }
    }
}
