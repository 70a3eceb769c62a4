using LanreVik.ViewModels;
using LanreVik.Uitiity;
using Microsoft.Maui.Controls.Xaml;

namespace LanreVik.Views;

public partial class EditProfilePage : ContentPage
{
    private EditProfileViewModel editProfileViewModel;
    private CommunityToolkit.Maui.Behaviors.StatusBarBehavior sb;

    /// <summary>
    /// The profile tab of MainPage creates the page itself; InitializeComponent makes its view
    /// model.
    /// </summary>
    public EditProfilePage()
    {
        InitializeComponent();
        Title = Resx.AppResources.EditProfile;
    }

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
