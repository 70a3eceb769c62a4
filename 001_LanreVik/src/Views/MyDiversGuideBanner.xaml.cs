/*
 * Reusable content view whose layout is defined in XAML compiled at build time.
 */
using LanreVik.ViewModels;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyDiversGuideBanner : ContentView
{
    public MyDiversGuideBanner()
    {

        // Builds the XAML-declared elements; named elements are null before this runs.
        InitializeComponent();
    }
}
