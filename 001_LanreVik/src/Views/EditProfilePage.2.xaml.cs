using LanreVik.ViewModels;
using LanreVik.Uitiity;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EditProfilePage : ContentPage
{
    /// <summary>
    /// The view model arrives through the constructor, so the page must be resolved from the DI
    /// container.
    /// </summary>
    public EditProfilePage(EditProfileViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent so the compiled bindings attach to this view model.
        BindingContext = viewModel;
        Title = Resx.AppResources.EditProfile;
    }
}
