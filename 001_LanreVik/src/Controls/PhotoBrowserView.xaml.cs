/*
 * Builds a MAUI page for browsing photos, binding it to a view model given the photo list and
 * starting index.
 */
using LanreVik.Models;
using Microsoft.Maui.Graphics;

namespace LanreVik.Controls;

public partial class PhotoBrowserView : ContentPage
{
    public PhotoBrowserView(List<Photo> photos, int startIndex = 0)
    {
        InitializeComponent();

        BindingContext = new PhotoBrowserViewModel(photos, startIndex);
    }

    private void UpdatePhotoList()
    {
    }
}
