namespace LanreVik.Views;

public partial class HelpUsPage : ContentPage
{
    /// <summary>
    /// Asks the diver to help by adding dive spots; the banners lead to the portal.
    /// </summary>
    public HelpUsPage()
    {
        InitializeComponent();
    }
}
