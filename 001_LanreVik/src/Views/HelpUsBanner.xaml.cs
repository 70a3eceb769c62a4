/*
 * Code-behind for a MAUI ContentView whose layout comes from XAML.
 */
using LanreVik.ViewModels;

using Microsoft.Maui.Controls;

namespace LanreVik.Views;

public partial class HelpUsBanner : ContentView
{
    public HelpUsBanner()
    {
        // Loads the XAML-declared child elements when the view is constructed.
        InitializeComponent();
    }
}
