namespace LanreVik.Views;

public partial class FavoriteDiveSpotsPage : ContentPage
{
    /// <summary>
    /// The diver's saved dive spots, the favourites tab of MainPage. Pulling down reloads them.
    /// </summary>
    public FavoriteDiveSpotsPage()
    {
        InitializeComponent();
    }
}
