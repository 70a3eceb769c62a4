namespace LanreVik.Views;

public partial class ProfilePage : ContentPage
{
    /// <summary>
    /// A diver's profile: photo, name, counters, description and certifications. It opens as a modal page with the diver's reference, or "ME" for the signed-in diver.
    /// </summary>
    public ProfilePage()
    {
        InitializeComponent();
    }
}
