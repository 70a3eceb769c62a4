/*
 * Supplies two banner commands: one shows the portal interstitial as a modal page, and the other
 * opens the dive-spot portal in the external browser.
 */
namespace LanreVik.ViewModels;
using System;
using System.Windows.Input;
using LanreVik.Services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

public class HelpUsBannerViewModel : BaseViewModel
{
    public ICommand ShowPreAddSpotCommand
    {
        get
        {
            return new Command(() =>
            {
                App.NavigationService.ShowModal("PortalInterstitialPage");
            });
        }
    }

    public ICommand LaunchPortalCommand
    {
        get
        {
            // IsBusy disables the command while the browser opens; if no browser can be launched,
            // the exception is swallowed.
            return new Command<object>(async (x) =>
            {
                try
                {
                    this.IsBusy = true;
                    await Browser.OpenAsync("https://portal.diveguide.example/divespots");
                    this.IsBusy = false;
                }
                catch (Exception exception)
                {
                    // No Browser
                }
            }, (obj) => !this.IsBusy);
        }
    }
}
