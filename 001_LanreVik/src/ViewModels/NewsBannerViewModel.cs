/*
 * Opens a language-specific news page in the system browser.
 */
using System.Windows.Input;

namespace LanreVik.ViewModels;

public class NewsBannerViewModel : BaseViewModel
{
    public ICommand ShowNewsCommand => new Command<object>(async (x) =>
    {
        IsBusy = true;
        try
        {
            // An unset preference counts as "nl", and any other value selects the English page.
            if (Preferences.Get("language", "nl") == "nl")
            {
                await Browser.OpenAsync("https://nl.app-news.example/actueel", BrowserLaunchMode.SystemPreferred);
            }
            else
            {
                await Browser.OpenAsync("https://en.app-news.example/actueel", BrowserLaunchMode.SystemPreferred);
            }
        }
        catch (Exception)
        {
        }
        // Reached even when the launch throws, because the exception is swallowed.
        IsBusy = false;
    }, (obj) => IsBusy == false);
}
