/*
 * Code-behind for a map page that gives the map control to its view model and tells the view model
 * when the page appears or disappears.
 */
using System;
using LanreVik.ViewModels;
using Microsoft.Maui.Controls;


namespace LanreVik.Views;

public partial class MapPage : ContentPage
{
    public MapPage()
    {
        InitializeComponent();

        // This must come after InitializeComponent, because the named XAML elements are null until
        // it runs.
        mapPageViewModel.SetMapView(mapView);
    }

    public async void BackClicked(object sender, EventArgs e)
    {
        await App.NavigationService.GoBack();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        mapPageViewModel.HandleAppearing(nearbyItemsCollection);
    }

    protected override void OnDisappearing()
    {
        // The view model is told before the base handler runs, mirroring OnAppearing, where it is
        // told after.
        mapPageViewModel.HandleDisappearing();
        base.OnDisappearing();
    }

}
