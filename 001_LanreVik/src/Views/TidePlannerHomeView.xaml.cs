/*
 * Code-behind for a MAUI view whose XAML layout is compiled at build time.
 */
namespace LanreVik.Views;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TidePlannerHomeView : ContentView
{
    public TidePlannerHomeView()
    {
        // Builds the XAML-declared content; named elements are null until this runs.
        InitializeComponent();
    }
}
