using LanreVik.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

/// <summary>
/// Represents the view for adding a new dive log in the LanreVik application.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddDiveLogPage : ContentPage
{
	private AddDiveLogPage addDiveLogPage;
	private AddDiveLogViewModel addDiveLogViewModel;

	/// <inheritdoc />
	public AddDiveLogPage()
	{
		// Builds the controls declared in this page's XAML; named elements stay null until this
		// call runs.
		InitializeComponent();
	}
}
