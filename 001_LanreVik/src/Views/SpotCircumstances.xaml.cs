/*
 * Code-behind for a XAML content view that only loads its markup.
 */
namespace LanreVik.Views;

public partial class SpotCircumstances : ContentView
{
	/// <summary>
	/// InitializeComponent builds the controls declared in the paired XAML.
	/// </summary>
	public SpotCircumstances() => InitializeComponent();
}
