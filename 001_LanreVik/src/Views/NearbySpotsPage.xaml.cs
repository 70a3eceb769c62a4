/*
 * Code-behind for a MAUI page whose XAML is compiled at build time; it adds no logic.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NearbySpotsPage : ContentPage
    {
        public NearbySpotsPage()
        {
            // Builds the XAML-declared controls; without it the page would be empty.
            InitializeComponent();
        }
    }
}
