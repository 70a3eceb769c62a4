/*
 * Page that loads its compiled XAML and, on every appearance, turns the main navigation bar's text
 * white.
 */
using CommunityToolkit.Maui;
using LanreVik.Controls;
using LanreVik.Resx;
using LanreVik.ViewModels;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyDiversGuideInterstitialPage : ContentPage
{
    public MyDiversGuideInterstitialPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Reapplied each time the page appears, including when navigating back to it.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();
        (App.NavigationService.MainPage as NavigationPage).BarTextColor = Colors.White;
    }
}
