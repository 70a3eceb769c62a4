/*
 * Shows one dive log: Initialize stores the DiveLog passed in and fills a photo strip with the
 * dive map first and the log's photos after it. The commands then act on that stored log: sharing
 * a link, opening feedback, a photo browser over the same map-then-photos order, the creator's
 * profile or the spot page. They share IsBusy as their can-execute guard.
 */
using Controls.UserDialogs.Maui;
using LanreVik.Models;
using LanreVik.Resx;
using LanreVik.Services;
using LanreVik.Uitiity;
using LanreVik.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Image = LanreVik.Models.Image;

namespace LanreVik.ViewModels;


/// <summary>
/// One entry in the photo strip; PhotoIndex is the entry's position in the list that
/// ShowPhotosCommand builds, with the map at 0.
/// </summary>
public class DiveLogPhotoItem
{
    public string ImageUrl { get; set; }
    public string Title { get; set; }
    public int PhotoIndex { get; set; }
}

public class DiveLogViewModel : BaseViewModel
{
    private readonly IBackendService backend = DependencyService.Get<IBackendService>();

    public DiveLog DiveLog { get => diveLog; set => SetProperty(ref diveLog, value); }

    private bool hasOnePhoto;
    private bool hasMorePhotos;
    private string photoIcon;

    public bool HasOnePhoto { get => hasOnePhoto; set => SetProperty(ref hasOnePhoto, value); }
    public bool HasMorePhotos { get => hasMorePhotos; set => SetProperty(ref hasMorePhotos, value); }
    public string PhotoIcon { get => photoIcon; set => SetProperty(ref photoIcon, value); }
    public bool ShowPhotoIcon => hasOnePhoto || hasMorePhotos;

    private DiveLog diveLog = new DiveLog();

    public ObservableRangeCollection<DiveLogPhotoItem> DiveLogPhotoItems { get; } = new ObservableRangeCollection<DiveLogPhotoItem>();

    public DiveLogViewModel()
    {

    }

    public override async Task Initialize(object parameter)
    {
        if (parameter is DiveLog diveLog)
        {
            DiveLog = diveLog;
            DiveLogPhotoItems.Add(new DiveLogPhotoItem
            {
                ImageUrl = DiveLog.MapUrl,
                Title = "Duikkaart"
            });
            // Starts at 1 because the map item keeps the default 0, so with two photos the items
            // get 0, 1 and 2, matching the browser's list.
            var counter = 1;
            DiveLogPhotoItems.AddRange(DiveLog.Photos.ConvertAll(x => new DiveLogPhotoItem 
            { 
                ImageUrl = x.Url,
                Title = x.Description,
                PhotoIndex = counter++
            }));
            PhotoIcon = DiveLog.PhotoIcon;
        }
        await Task.CompletedTask;
    }

    public ICommand ShowMenuCommand =>
        new Command(() =>
        {
            var config = new ActionSheetConfig().SetUseBottomSheet(true);
            config.Add(AppResources.DivelogMenu_Share, async () => await ShareAction());
            config.Add(AppResources.DivelogMenu_Feedback, async () => await FeedbackAction());
            config.SetCancel();

            UserDialogs.Instance.ActionSheet(config);
        });

    public ICommand ShowPhotosCommand => new Command<DiveLogPhotoItem>(async x =>
    {
        IsBusy = true;
        // The list repeats the strip's order, map then photos, but takes each photo's DetailUrl
        // rather than the Url shown in the strip, so a tapped item's PhotoIndex is the right
        // StartIndex; tapping the second photo (PhotoIndex 2) opens the browser on photos[2].
        var photos = new List<Photo>();
        photos.Add(new Photo
        {
            URL = DiveLog.MapUrl,
            Title = "Duikkaart"
        });
        foreach (var photo in DiveLog.Photos)
        {
            photos.Add(new Photo
            {
                URL = photo.DetailUrl,
                Title = photo.Description,
            });
        }

        new PhotoBrowser
        {
            Photos = photos,
            StartIndex = x.PhotoIndex
        }.Show();
        IsBusy = false;
    }, photoitem => !IsBusy);

    public ICommand ShowProfileCommand => new Command(async () =>
    {
        IsBusy = true;
        // Without a creator reference the command only toggles IsBusy and opens nothing.
        if (diveLog.CreatorReference != null)
        {
            await App.NavigationService.ShowModal("ProfilePage", diveLog.CreatorReference);
        }
        IsBusy = false;
    }, () => !IsBusy);


    private async Task FeedbackAction()
    {
        await App.NavigationService.ShowModal("DiveLogFeedbackPage", DiveLog.Reference);
    }

    private async Task ShareAction()
    {
        // Builds the link path from the spot name, lowercased with spaces turned into hyphens, so
        // "Blue Hole" becomes "blue-hole", followed by the log's reference.
        var slug = DiveLog.SpotName.ToLower().Replace(" ", "-");
        var url = $"https://www.lanrevik.example/logbericht/{slug}/{DiveLog.Reference}"; 
        await Share.RequestAsync(new ShareTextRequest
        {
            Uri = url,
            Title = "Divelog for " + DiveLog.SpotName + " from " + DiveLog.CreatorName
        });
    }

    public ICommand NavigateToSpotCommand => new Command(async () =>
    {
        IsBusy = true;
        // The log holds only the spot reference, so the full spot is fetched from the backend
        // before the spot page opens.
        var spot = await backend.GetSpot(diveLog.SpotReference);
        await App.NavigationService.NavigateTo("SpotPage", spot).ConfigureAwait(false);
        IsBusy = false;
    }, () => !IsBusy);

}
