/*
 * MAUI content page whose only code builds its XAML layout.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapFilterPage : ContentPage
    {
        public MapFilterPage ()
		{
			// Creates the XAML-declared controls; named elements stay null until this runs.
			InitializeComponent ();
		}
    }
}
