/*
 * Shows a bindable list of images in a carousel; tapping one while swiping is enabled opens a
 * photo browser over the same list at that image.
 */
using LanreVik.Models;
using Image = Microsoft.Maui.Controls.Image;

namespace LanreVik.Controls;

public partial class DiveShopCarouselView : ContentView
{
    /// <summary>
    /// Every assignment to Images pushes the new list to the carousel through UpdateDisplay.
    /// </summary>
    public static readonly BindableProperty ImagesProperty = BindableProperty.Create("Images", typeof(List<Models.Image>),
        typeof(DiveShopCarouselView), defaultValue: new List<Models.Image>(), propertyChanged: (b, o, n) =>
        {
            var v = (b as DiveShopCarouselView);
            v.UpdateDisplay();
        });


    public List<Models.Image> Images
    {
        get { return (List<Models.Image>)GetValue(ImagesProperty); }
        set { SetValue(ImagesProperty, value); }
    }

    private void UpdateDisplay()
    {
        carouselView.ItemsSource = Images;
    }

    public DiveShopCarouselView()
    {
        InitializeComponent();
    }

    private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if (carouselView.IsSwipeEnabled)
        {
            var uriImageSource = (sender as Image).Source as UriImageSource;
            // The tapped image is matched by its source URI string against each Url; with no match
            // the start index is -1.
            var index = Images.IndexOf(Images.FirstOrDefault(a => a.Url == uriImageSource.Uri.OriginalString));
            new PhotoBrowser()
            {
                // The browser shows each DetailUrl, not the carousel Url, titled by Description.
                Photos = Images.Select(a => new Photo { URL = a.DetailUrl, Title = a.Description }).ToList(),
                StartIndex = index
            }.Show();
        }
    }
}
