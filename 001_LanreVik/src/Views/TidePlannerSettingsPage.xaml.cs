/*
 * Code-behind page whose constructor only builds the controls declared in its XAML.
 */
using LanreVik.ViewModels;

namespace LanreVik.Views;

public partial class TidePlannerSettingsPage : ContentPage
{
    public TidePlannerSettingsPage()
    {
        InitializeComponent();
    }
}
