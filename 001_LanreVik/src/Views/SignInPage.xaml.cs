/*
 * Builds the XAML-defined sign-in page and binds it to a freshly created SignInViewModel.
 */
using LanreVik.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignInPage : ContentPage
{
    private SignInViewModel viewModel;

    public SignInPage()
    {
        InitializeComponent();

        // The field and the bindings share this one view model instance.
        BindingContext = viewModel = new SignInViewModel();
    }
}
