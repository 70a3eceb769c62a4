namespace LanreVik.Views;

public partial class CompleteProfilePage : ContentPage
{
    /// <summary>
    /// After signing up: the diver's photo, name, description and certifications, completed in one go.
    /// </summary>
    public CompleteProfilePage()
    {
        InitializeComponent();
    }
}
