namespace LanreVik.Views;

public partial class RegionPage : ContentPage
{
    /// <summary>
    /// The spots of one region, with the region's name. The list pages on as it is scrolled.
    /// </summary>
    public RegionPage()
    {
        InitializeComponent();
    }
}
