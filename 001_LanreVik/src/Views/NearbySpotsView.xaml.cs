/*
 * Code-behind for a MAUI view with build-compiled XAML.
 */
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NearbySpotsView : ContentView
{
	public NearbySpotsView()
	{
		// Builds the XAML-declared layout into this view.
		InitializeComponent();
	}
}
