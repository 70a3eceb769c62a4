/*
 * Code-behind for a XAML content view whose constructor loads the layout defined in its markup.
 */
namespace LanreVik.Views;

public partial class SavedSpotsView : ContentView
{
    public SavedSpotsView()
	{
        InitializeComponent();
	}
}
