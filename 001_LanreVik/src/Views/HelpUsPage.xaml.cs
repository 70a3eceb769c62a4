namespace LanreVik.Views;

public partial class HelpUsPage : ContentPage
{
    /// <summary>
    /// Asks the diver to help by adding dive spots; the banner leads to the portal.
    /// </summary>
    public HelpUsPage()
    {
        InitializeComponent();
    }
}
