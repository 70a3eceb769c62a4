/*
 * Code-behind for a content view whose layout comes entirely from XAML.
 */
namespace LanreVik.Controls;

using LanreVik.Models;

public partial class DiveSpotView : ContentView
{
	public DiveSpotView()
	{
		// Named XAML elements stay null until this call builds them.
		InitializeComponent();

	}
}
