/*
 * Code-behind for a XAML content page that displays the application's version text.
 */
using System.Diagnostics.CodeAnalysis;
using LanreVik.ViewModels;
using Microsoft.Maui.Controls.Xaml;
using Application = Microsoft.Maui.Controls.Application;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PreStartPage : ContentPage
{
    public PreStartPage()
    {
        InitializeComponent();
        // Must follow InitializeComponent, which creates versionInfo.
        versionInfo.Text = App.VersionText;
    }
}
