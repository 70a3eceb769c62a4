/*
 * Edits the current user's profile. The constructor starts loading it from the backend and, on
 * success, fills the name, counts, description, certifications and avatar and marks the profile
 * loaded. Name, description and certification edits change the local properties first and then go
 * through UpdateProfile, which sends them only under the rules noted there. A picked photo is
 * uploaded separately and shown at once.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Extensions;
using LanreVik.Resx;
using LanreVik.Services;
using LanreVik.Uitiity;
using LanreVik.Views;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using ServiceStack;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LanreVik.ViewModels;
public class EditProfileViewModel : BaseViewModel
{
    private readonly IBackendService backend = DependencyService.Get<IBackendService>();
    private string name;
    private int divesLogged;
    private int spotsCreated;
    private string description;
    private bool profileLoaded;

    private ImageSource image = "avatar_placeholder.png";

    public string Name { get => name; set => SetProperty(ref name, value); }
    public int DivesLogged { get => divesLogged; set => SetProperty(ref divesLogged, value); }
    public int SpotsCreated { get => spotsCreated; set => SetProperty(ref spotsCreated, value); }
    public string Description { get => description; set => SetProperty(ref description, value); }
    public ImageSource Image { get => image; set => SetProperty(ref image, value); }
    public ObservableRangeCollection<string> Certifications { get; } = new ObservableRangeCollection<string>();

    public EditProfileViewModel()
    {
        var timeout = App.GetTimeOutToken("GetMyProfile");
        backend.GetMyProfile(timeout).Success(profile =>
        {
            Name = profile.DisplayName;
            DivesLogged = profile.DivesLogged;
            SpotsCreated = profile.SpotsAdded;
            Description = profile.Description;
            // A missing certification list becomes an empty one; the range is announced with an
            // Add action.
            Certifications.AddRange(profile.Certifications ?? new List<string>(), System.Collections.Specialized.NotifyCollectionChangedAction.Add);
            profileLoaded = true;
            // Only addresses starting with "http", which includes "https", replace the
            // placeholder. The current ticks are added as a query string and caching is turned
            // off, so each load asks for a fresh image instead of a cached copy.
            if (!profile.ProfileUrl.IsNullOrEmpty() && profile.ProfileUrl.StartsWith("http"))
            {
                Image = new UriImageSource
                {
                    Uri = new Uri($"{profile.ProfileUrl}?{DateTime.UtcNow.Ticks}"),
                    CachingEnabled = false,
                    CacheValidity = TimeSpan.Zero
                };
            }
        });
    }

    public ICommand AddCertificationCommand => new Command(async () =>
    {
        var popup = new EntryPopup("Add a certification", "", false);
        var options = new PopupOptions { CanBeDismissedByTappingOutsideOfPopup = false, Shadow = null, Shape = null };
        var result = await Application.Current?.MainPage?.ShowPopupAsync(popup, options, CancellationToken.None);
        // A null result or a blank entry adds nothing; the list is not checked for duplicates, so
        // the same text can be added twice.
        if (result is not null && !string.IsNullOrWhiteSpace(popup.GetValue()))
        {
            Certifications.Add(popup.GetValue());
            await UpdateProfile();
        }
    });

    public ICommand RemoveCertificationCommand => new Command(async (object value) =>
    {
        // IndexOf finds the first equal entry, so with duplicates the earliest is removed;
        // UpdateProfile then runs with the shorter list.
        Certifications.RemoveAt(Certifications.IndexOf(value.ToString()));
        await UpdateProfile();
    });

    public ICommand EditNameCommand => new Command(async () =>
    {
        var popup = new EntryPopup(AppResources.ChangeYourName, Name, false);
        var options = new PopupOptions { CanBeDismissedByTappingOutsideOfPopup = false, Shadow = null, Shape = null };
        var result = await Application.Current?.MainPage?.ShowPopupAsync(popup, options, CancellationToken.None);
        if (result is not null)
        {
            // An empty entry leaves the name as it was.
            if (popup.GetValue().IsNullOrEmpty())
                return;
            Name = popup.GetValue();
            await UpdateProfile();
        }
    });

    public ICommand EditDescriptionCommand => new Command(async () =>
    {
        IsBusy = true;
        var popup = new EntryPopup(AppResources.DescribeYourself, Description, true);
        var options = new PopupOptions { CanBeDismissedByTappingOutsideOfPopup = false, Shadow = null, Shape = null };
        var result = await Application.Current?.MainPage?.ShowPopupAsync(popup, options, CancellationToken.None);
        if (result is not null)
        {
            // An empty entry keeps the current description, so it cannot be cleared from here;
            // IsBusy is reset on this early exit as well.
            if (popup.GetValue().IsNullOrEmpty())
            {
                IsBusy = false;
                return;
            }
            Description = popup.GetValue();
            await UpdateProfile();
        }
        IsBusy = false;
    }, () => !IsBusy);

    public ICommand UploadImageCommand => new Command(async () =>
    {
        try
        {
            var result = await MediaPicker.PickPhotoAsync();

            if (result is not null)
            {
                // The picked file is copied into memory so its bytes can be uploaded and also
                // shown; an empty file stops here.
                var stream = await result.OpenReadAsync();
                MemoryStream memoryStream = new MemoryStream();
                await stream.CopyToAsync(memoryStream);
                var photoBytes = memoryStream.ToArray();
                if (photoBytes.Length is 0)
                    return;

                var filename = result.FileName;
                // CopyToAsync leaves the position at the end, so it is rewound for the image
                // source to read from the start.
                memoryStream.Position = 0;
                // The new picture shows before the upload finishes; if the upload throws, the
                // alert below reports it but the shown picture stays.
                Image = ImageSource.FromStream(() => memoryStream);
                await backend.UploadProfilePhoto(photoBytes, filename);
            }
        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert(AppResources.SomethingWrongOrMissing, ex.Message, "OK");
        }
    });

    public ICommand PreviewCommand => new Command(async () =>
    {
        IsBusy = true;
        await App.NavigationService.ShowModal("ProfilePage", "ME");
        IsBusy = false;
    }, () => !IsBusy);

    public ICommand SettingsCommand => new Command(async () =>
    {
        IsBusy = true;
        await App.NavigationService.NavigateTo(nameof(SettingsPage), null);
        IsBusy = false;
    }, () => !IsBusy);


    private async Task UpdateProfile()
    {
        // The profile is saved only after it has loaded and when the name splits into a first and
        // last name. Otherwise the change stays local and is not sent.
        if (profileLoaded && Utility.Validator.FirstAndLastName(Name, out var firstName, out var lastName))
        {
            // Sends the split name, the description and a new list copied from the current
            // certifications together.
            await backend.CompleteAccount(firstName, lastName, Description, Certifications.ToList());
        }
    }
}
