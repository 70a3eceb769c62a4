/*
 * Code-behind for a XAML content view whose constructor just loads the view's markup.
 */
using LanreVik.Models;

namespace LanreVik.Controls;

public partial class DiscoveryView : ContentView
{
    public DiscoveryView()
	{
		InitializeComponent();
	}
}
