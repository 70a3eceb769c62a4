namespace LanreVik.Views;

public partial class DiscoverySpotsPage : ContentPage
{
    /// <summary>
    /// The spots of one discovery, with the discovery's title. The list pages on as it is scrolled.
    /// </summary>
    public DiscoverySpotsPage()
    {
        InitializeComponent();
    }
}
