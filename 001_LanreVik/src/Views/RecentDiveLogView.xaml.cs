/*
 * A MAUI content view builds its XAML-declared content, then hands its own appearing and
 * disappearing handlers to a lifecycle helper.
 */
using LanreVik.Utility;
using Microsoft.Maui.Controls;
using LanreVik.ViewModels;

namespace LanreVik.Views;

public partial class RecentDiveLogView : ContentView
{
    public RecentDiveLogView()
    {
        InitializeComponent();
        // Unlike Page, ContentView has no Appearing or Disappearing events of its own.
        this.AttachLifecycleToPage(OnAppearing, OnDisappearing);
    }
    private void OnDisappearing(object sender, EventArgs e)
    {
    }

    private void OnAppearing(object sender, EventArgs e)
    {
    }
}
