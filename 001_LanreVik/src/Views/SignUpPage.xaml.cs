/*
 * Binds a new SignUpViewModel to the sign-up page and focuses the username entry whenever the page
 * appears.
 */
using LanreVik.ViewModels;
using System.Runtime.CompilerServices;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpPage : ContentPage
{
	SignUpViewModel viewModel;

	public SignUpPage()
	{
		InitializeComponent();
		BindingContext = viewModel = new SignUpViewModel();
	}
	
	protected override void OnAppearing()
	{
		base.OnAppearing();
		
		// This runs on every appearance, so returning to the page focuses the username field
		// again.
		UsernameEntry.Focus();
	}
}
