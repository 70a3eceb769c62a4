namespace LanreVik.Views;

public partial class WaterLevelsPage : ContentPage
{
    /// <summary>
    /// The water levels of a month, high and low tides in order; the buttons go to the previous and next month.
    /// </summary>
    public WaterLevelsPage()
    {
        InitializeComponent();
    }
}
