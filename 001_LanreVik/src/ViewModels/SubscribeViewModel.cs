/*
 * Exposes a single command that opens the subscription website in the system's preferred browser,
 * and marks the view model busy while the launch is awaited.
 */
using System;
using System.Windows.Input;
using LanreVik.Resx;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace LanreVik.ViewModels
{
    public class SubscribeViewModel : BaseViewModel
    {
        public ICommand GoToWebsiteCommand
        {
            get
            {
                // The CanExecute delegate reports false while IsBusy is set, which blocks repeated
                // taps. Any exception from the browser launch is caught and ignored.
                return new Command<object>(async (x) =>
                {
                    try
                    {
                        IsBusy = true;
                        await Browser.OpenAsync("https://www.diveguide-subscriptions.example/abonneren", BrowserLaunchMode.SystemPreferred);
                        IsBusy = false;
                    }
                    catch (Exception)
                    {
                    }

                }, (obj) => !IsBusy);
            }
        }
    }
}
