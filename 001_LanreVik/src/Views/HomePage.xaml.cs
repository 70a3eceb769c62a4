/*
 * Code-behind for the home page: on construction it registers itself as the navigation service's
 * main page, and when bound to a HomePageViewModel it hands that view model a reference back to
 * itself. Each appearance sets a transparent, light-content status bar and asks for location
 * permission, storing a position in App.GPSLocation. ScrollViewPrepared is a public flag cleared
 * on each appearance and set again after later appearances or once ResetScroller has settled the
 * Android scroll view at 48.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Core.Platform;
using LanreVik.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Graphics;
using Thickness = Microsoft.Maui.Thickness;

namespace LanreVik.Views
{
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();

            // Constructing the page replaces whatever page App.NavigationService held as MainPage.
            App.NavigationService.MainPage = this;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A binding context of any other type gets no reference to the page.
            if (BindingContext is HomePageViewModel homePageViewModel)
                homePageViewModel.View = this;
        }
        
        private bool isAppearing = false;
        private bool _firstTimeAppearing = true;
        public bool ScrollViewPrepared { get; set; } = false;
        
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            StatusBar.SetColor(Colors.Transparent);
            StatusBar.SetStyle(CommunityToolkit.Maui.Core.StatusBarStyle.LightContent);

            // Cleared on every appearance, even one that returns early below.
            ScrollViewPrepared = false;
            
            // Re-entry guard: an appearance arriving while permission requests are still awaited
            // stops here.
            if (isAppearing)
                return;
            
            isAppearing = true;
            
            try
            {
                // Not awaited, so the finally block can run before a location is known.
                RequestGPSPermission().ConfigureAwait(false);
                await RequestPushNotificationPermission();
            }
            finally
            {
                // The first appearance leaves ScrollViewPrepared false; every later one sets it
                // true.
                if (_firstTimeAppearing)
                    _firstTimeAppearing = false;
                else
                    ScrollViewPrepared = true;
                
                isAppearing = false;
            }
        }
        
        public void PullBackScroller()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                try
                {
                    // Not awaited; jumps to offset 44 with no animation.
                    scrollView.ScrollToAsync(0, 44, false);
                }
                catch
                {
                    // ignore
                }                
            }
        }
        
        public void ResetScroller()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                ScrollViewPrepared = false;
                
                // Queued on the UI dispatcher, so ResetScroller returns before the scroll has
                // settled.
                Dispatcher.Dispatch(async () =>
                {
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                        refreshImage.Margin = new Thickness(0, 4, 0, 4);
                    
                    // Loops until the scroll view reports 48 (within a pixel), retrying every 100 ms;
                    // ScrollToAsync failures are swallowed, so the loop only ends once the
                    // position settles there.
                    while (Math.Abs(scrollView.ScrollY - 48) >= 1)
                    {
                        await Task.Delay(100);
                        try
                        {
                            await scrollView.ScrollToAsync(0, 48, false);
                        }
                        catch
                        {
                            // ignore
                        }
                    }

                    // Set only after the loop exits.
                    ScrollViewPrepared = true;
                });
            }
        }
        
        private static async Task RequestGPSPermission()
        {
            // Without a granted when-in-use permission, App.GPSLocation is left unchanged.
            var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            if (status == PermissionStatus.Granted)
            {
                try
                {
                    App.GPSLocation = await Geolocation.GetLocationAsync();
                }
                catch
                {
                    // A failed read clears the stored location rather than keeping an older one.
                    App.GPSLocation = null;
                }
            }
        }
        
        private async static Task RequestPushNotificationPermission()
        {
            // Completes at once without requesting anything.
            await Task.CompletedTask;
        }

        private void scrollView_Loaded(object? sender, EventArgs e)
        {
        }

        internal void SetImageMarginHigher()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
                refreshImage.Margin = new Thickness(0, 8, 0, 8);
        }
    }
}
