/*
 * Code-behind for a reusable XAML content view whose constructor only loads its compiled layout.
 */
using System.Diagnostics.CodeAnalysis;
using LanreVik.ViewModels;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PremiumBanner : ContentView
{
    public PremiumBanner()
    {
        InitializeComponent();
    }
}
