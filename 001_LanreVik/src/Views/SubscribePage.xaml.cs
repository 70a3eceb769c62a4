/*
 * A compiled-XAML page that, besides loading its layout, sets the app's navigation bar text to
 * white every time it appears.
 */
using LanreVik.ViewModels;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Xaml;
using Colors = Microsoft.Maui.Graphics.Colors;
using Page = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SubscribePage : ContentPage
{
	public SubscribePage()
	{
		// Builds the controls declared in the page's XAML.
		InitializeComponent();
	}
	
	protected override void OnAppearing()
	{
		// Keeps the base page's appearing behavior before the bar color is changed.
		base.OnAppearing();
		
		// Set the navigation bar text color
		(App.NavigationService.MainPage as Microsoft.Maui.Controls.NavigationPage).BarTextColor = Colors.White;
	}
}
