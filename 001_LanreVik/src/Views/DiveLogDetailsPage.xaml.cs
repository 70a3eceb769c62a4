namespace LanreVik.Views;

public partial class DiveLogDetailsPage : ContentPage
{
    /// <summary>
    /// One dive log: its diver, spot, rating, conditions and message, the dive map and photos. The menu shares the log or gives feedback on it.
    /// </summary>
    public DiveLogDetailsPage()
    {
        InitializeComponent();
    }
}
