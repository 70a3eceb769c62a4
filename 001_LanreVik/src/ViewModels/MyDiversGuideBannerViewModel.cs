/*
 * Backs a banner with two commands: one opens the interstitial page as a modal through the app's
 * navigation service, the other opens a web portal in the browser.
 */
namespace LanreVik.ViewModels;
using System;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

public class MyDiversGuideBannerViewModel : BaseViewModel
{
    public ICommand ShowMyDiversGuidePageCommand
    {
        get
        {
            return new Command(() =>
            {
                App.NavigationService.ShowModal("MyDiversGuideInterstitialPage");
            });
        }
    }

    public ICommand GoToPortalCommand
    {
        get
        {
            // The command can run only while the view model is not busy, the same flag that is set
            // around the browser call.
            return new Command<object>(async (x) =>
            {
                try
                {
                    this.IsBusy = true;
                    await Browser.OpenAsync("https://portal.diveguide.example/");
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
