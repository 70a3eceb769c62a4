/*
 * Keeps a carousel's items in step with a bindable image list and fades in an empty view when that
 * list has no entries. When swiping is enabled, tapping an image opens a photo browser at that
 * image.
 */
using LanreVik.Models;

namespace LanreVik.Controls;

public partial class DiveSpotCarouselView : ContentView
{
    public static readonly BindableProperty ImagesProperty = BindableProperty.Create(
        nameof(Images),
        typeof(List<Models.Image>),
        typeof(DiveSpotCarouselView),
        new List<Models.Image>(),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: (b,o,n) => ((DiveSpotCarouselView)b).UpdateDisplay());

    public List<Models.Image> Images
    {
        get => (List<Models.Image>)GetValue(ImagesProperty);
        set
        {
            SetValue(ImagesProperty, value);
            UpdateDisplay();
        }
    }

    private void UpdateDisplay()
    {
        // Hides the empty view first so that a non-empty list never shows it. When Images is null,
        // items is null, the Count check is false, and the view stays hidden.
        fadeInEmptyView.Opacity = 0;
        
        List<LanreVik.Models.Image>? items = Images?.ToList();
        
        carouselView.ItemsSource = items;
        
        if (items?.Count == 0)
        {
            // Ramps the opacity from 0 to 1 linearly over 500 ms, and the finished callback sets
            // it to exactly 1.
            new Animation(callback: x => fadeInEmptyView.Opacity = x)
                .Commit(owner:this, 
                    name: "FadeIn",
                    easing: Easing.Linear, 
                    length: 500,
                    finished: (v,c) => fadeInEmptyView.Opacity = 1,
                    repeat: () => false);
        }
    }
    
    public DiveSpotCarouselView()
    {
        InitializeComponent();
    }

    private async void TapGestureRecognizer_TappedCarousselImage(object sender, EventArgs e)
    {
        if (carouselView.IsSwipeEnabled)
        {
            if ((sender as FFImageLoading.Maui.CachedImage)!.Source is UriImageSource source)
            {
                // When no image has a matching Url, FirstOrDefault yields null, IndexOf returns
                // -1, and no browser opens.
                int index = Images.IndexOf(Images.FirstOrDefault(a => a.Url == source.Uri.OriginalString)!);

                if (index >= 0)
                {
                    // Each image maps to one photo in the same order, so the index found in Images
                    // also selects the tapped photo.
                    PhotoBrowser view = new()
                    {
                        Photos = Images.Select(a => new Models.Photo
                                {
                                    URL = a.DetailUrl,
                                    Title = a.Description
                                })
                                .ToList(),
                        StartIndex = index //photo the user tapped
                    };

                    view.Show();
                }
            }
        }
    }
}
