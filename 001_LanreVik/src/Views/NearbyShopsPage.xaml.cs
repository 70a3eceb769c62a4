/*
 * Code-behind for a page whose compiled XAML markup is loaded in its constructor.
 */
using LanreVik.ViewModels;
using System.Diagnostics.CodeAnalysis;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NearbyShopsPage : ContentPage
{
    public NearbyShopsPage()
    {
        InitializeComponent();
    }
}
