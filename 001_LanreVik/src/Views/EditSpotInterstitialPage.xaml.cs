/*
 * Sets the main navigation bar's text to white each time this page is shown.
 */
using LanreVik.Resx;
using Obdalor.Common;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Graphics.Platform;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace LanreVik.Views;

public partial class EditSpotInterstitialPage : ContentPage
{
    public EditSpotInterstitialPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Runs on every appearance, so coming back to this page applies the white text again.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();

        (App.NavigationService.MainPage as Microsoft.Maui.Controls.NavigationPage).BarTextColor = Colors.White;
    }
}
