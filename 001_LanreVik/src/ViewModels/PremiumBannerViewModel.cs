/*
 * Exposes one command that shows the subscribe page as a modal without any navigation parameter.
 */
using System.Windows.Input;
using LanreVik.Services;
using LanreVik.Utility;

namespace LanreVik.ViewModels;

public class PremiumBannerViewModel : BaseViewModel
{
    public ICommand ShowSubscribePageCommand => new Command(() =>
    {
        App.NavigationService.ShowModal("SubscribePage", null);
    });

    public PremiumBannerViewModel()
    {

    }
}
