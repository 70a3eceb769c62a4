/*
 * A reusable content view whose layout is defined in its compiled XAML.
 */
using LanreVik.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NewsBanner : ContentView
{
    public NewsBanner()
    {
        // Builds the XAML-declared children; without this call the view renders empty.
        InitializeComponent();
    }
}
