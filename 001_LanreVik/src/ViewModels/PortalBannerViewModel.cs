/*
 * Opens the portal interstitial page as a modal, with no parameter, when its command runs.
 */
using System.Windows.Input;

namespace LanreVik.ViewModels;

public class PortalBannerViewModel : BaseViewModel
{
    public ICommand ShowPrePortalPageCommand => new Command(() =>
    {
        App.NavigationService.ShowModal("PortalInterstitialPage", null);
    });

    public PortalBannerViewModel()
    {

    }
}
