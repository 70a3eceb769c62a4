/*
 * Builds the page from its XAML and, each time it appears, turns the app's navigation bar text
 * white.
 */
using CommunityToolkit.Maui.Views;
using LanreVik.ViewModels;

namespace LanreVik.Views;

public partial class DiveLogsPage : ContentPage
{
	public DiveLogsPage()
	{
		InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        (App.NavigationService.MainPage as NavigationPage)!.BarTextColor = Colors.White;
    }
}
