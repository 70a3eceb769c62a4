using System.Windows.Input;
using LanreVik.Models;

namespace LanreVik.Controls;

/// <summary>
/// The photos the browser pages through and the one on screen, which starts at startIndex. An
/// index outside the list starts at the first photo.
/// </summary>
public class PhotoBrowserViewModel : ViewModels.BaseViewModel
{
    private Photo selectedPhoto;

    public PhotoBrowserViewModel(List<Photo> photos, int startIndex)
    {
        Photos = photos ?? new List<Photo>();
        SelectedPhoto = startIndex >= 0 && startIndex < Photos.Count ? Photos[startIndex] : Photos.FirstOrDefault();
    }

    public List<Photo> Photos { get; }

    public Photo SelectedPhoto
    {
        get => selectedPhoto;
        set => SetProperty(ref selectedPhoto, value);
    }

    public ICommand CloseCommand => new Command(async () =>
    {
        await Application.Current.MainPage.Navigation.PopModalAsync();
    });
}
