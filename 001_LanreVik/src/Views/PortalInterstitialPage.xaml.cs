/*
 * Builds the page's XAML-defined view and, each time the page appears, sets the bar text of the
 * `NavigationPage` found at `App.NavigationService.MainPage` to white.
 */
namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PortalInterstitialPage : ContentPage
{
    public PortalInterstitialPage()
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        (App.NavigationService.MainPage as NavigationPage).BarTextColor = Colors.White;
    }
}
