namespace LanreVik.Views;

public partial class ShopPage : ContentPage
{
    /// <summary>
    /// A dive shop: its photos, address and the ways to reach it. ShopViewModel gets the shop when the page is opened.
    /// </summary>
    public ShopPage()
    {
        InitializeComponent();
    }
}
