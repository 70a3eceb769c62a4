/*
 * Defines a reusable MAUI content view whose layout is declared in its paired XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NearbyShopsView : ContentView
{
	public NearbyShopsView()
	{
		// Builds the XAML-declared controls, so code using them must run after this call.
		InitializeComponent();
	}
}
