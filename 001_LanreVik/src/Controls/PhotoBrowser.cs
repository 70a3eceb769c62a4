using LanreVik.Controls;
using LanreVik.Models;

namespace LanreVik;

/// <summary>
/// Shows photos full screen, starting at StartIndex, on PhotoBrowserView over the current page.
/// </summary>
public class PhotoBrowser
{
    public List<Photo> Photos { get; set; }
    public int StartIndex { get; set; }

    public void Show()
    {
        Application.Current.MainPage.Navigation.PushModalAsync(new PhotoBrowserView(Photos, StartIndex));
    }
}
