/*
 * Loads a diver profile from the backend into bindable properties and lets the user edit its name,
 * description, certifications and photo. Initialize takes a string: "ME" loads the caller's own
 * profile through GetMyProfile, and any other string is passed to GetProfile as a reference; both
 * paths feed UpdateProfileProperties. Each edit command sets IsBusy while it runs and can execute
 * only while IsBusy is false. Text edits change local state first and are then saved through
 * UpdateProfile, while a picked photo is shown at once and uploaded separately.
 */
using System.Collections.Specialized;
using System.Windows.Input;
using Controls.UserDialogs.Maui;
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Uitiity;
using LanreVik.Utility;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using ServiceStack;

namespace LanreVik.ViewModels;

public class ProfileViewModel : BaseViewModel
{
	private readonly IBackendService backend = DependencyService.Get<IBackendService>();

    /// <summary>
    /// One instance is kept for its bindings. UpdateProfileProperties fills it, the certification
    /// commands edit it, and UpdateProfile sends all of it.
    /// </summary>
    public ObservableRangeCollection<string> Certifications { get; } = new ();

	private string name;
	public string Name
	{
		get => name;
		set => SetProperty(ref name, value, "Name");
	}

	private int divesLogged;
	public int DivesLogged
	{
		get => divesLogged;
		set => SetProperty(ref divesLogged, value, "DivesLogged");
	}

	private int spotsCreated;
	public int SpotsCreated
	{
		get => spotsCreated;
		set => SetProperty(ref spotsCreated, value, "SpotsCreated");
	}

	private string description;
	public string Description
	{
		get => description;
		set => SetProperty(ref description, value, "Description");
	}

	private List<Models.Image> photos;

	private ImageSource image = "avatar_placeholder.png";
	public ImageSource Image
	{
		get => image;
		set => SetProperty(ref image, value, "Image");
	}

	public List<Models.Image> Photos
	{
		get => photos;
		set => SetProperty(ref photos, value, "Photos");
	}


	private DiveLog diveLog;
	public DiveLog DiveLog
	{
		get => diveLog;
		set => SetProperty(ref diveLog, value, "DiveLog");
	}


	public override async Task Initialize(object parameter)
    {
        if (parameter is string reference)
        {
	        switch (reference)
	        {
		        case "ME":
			        // This path has no try/catch, so a failure of GetMyProfile reaches the caller
			        // of Initialize rather than a toast.
			        var myProfileToken = App.GetTimeOutToken("GetMyProfile");
			        var profile = await backend.GetMyProfile(myProfileToken, false);
			        UpdateProfileProperties(profile);
			        break;
		        default:
			        try
			        {
				        var ct = App.GetTimeOutToken("GetProfile");
				        var requestProfile = await backend.GetProfile(reference, ct);

				        // If the timeout token fired while the request ran, this throws, so a late
				        // response is never applied and the catch shows the exception instead.
				        ct.ThrowIfCancellationRequested();

						if (requestProfile != null)
				        {
					        UpdateProfileProperties(requestProfile);
				        }
			        }
			        catch (Exception ex)
			        {
				        UserDialogs.Instance.ShowToast(new ToastConfig
				        {
					        Message = ex.ToString(),
							Position = ToastPosition.Bottom,
							BackgroundColor = Color.FromArgb("#FF8333")
				        });
			        }

			        break;
	        }
        }
    }

    private void UpdateProfileProperties(LanreVik.ServiceModel.ProfileResponse requestProfile)
    {
	    Name = requestProfile.DisplayName;
	    DivesLogged = requestProfile.DivesLogged;
	    SpotsCreated = requestProfile.SpotsAdded;
	    Description = requestProfile.Description;

	    // Entries are appended to what the list already holds; a null or empty list leaves it as
	    // it is.
	    if (requestProfile.Certifications != null
	        && !requestProfile.Certifications.IsEmpty())
	    {
		    Certifications.AddRange(requestProfile.Certifications,
				    NotifyCollectionChangedAction.Add);
	    }

	    // The ticks query string makes each load a distinct URI, and caching is off, so a photo
	    // replaced at the same URL is fetched fresh.
	    if (!string.IsNullOrEmpty(requestProfile.ProfileUrl))
	    {
			Image = new UriImageSource()
		    {
			    Uri = new Uri($"{requestProfile.ProfileUrl}?{DateTime.UtcNow.Ticks}"),
				CachingEnabled = false,
				CacheValidity = TimeSpan.Zero
		    };
		}
	}

	public ICommand AddCertificationCommand => new Command<object>(
		async (object x) =>
		{
			this.IsBusy = true;
			var result = await Application.Current.MainPage.DisplayPromptAsync(LanreVik.Resx.AppResources.AddCertification, "");

			// A cancelled prompt yields null and an empty answer yields an empty string; either
			// one skips the change and the backend call.
			if (!string.IsNullOrEmpty(result))
			{
				Certifications.Add(result);
				await UpdateProfile();
			}

			this.IsBusy = false;
		}, (obj) => !IsBusy);

	public ICommand RemoveCertificationCommand => new Command<object>(
		async value =>
		{
			this.IsBusy = true;
			// The bound item is matched by its string form. IndexOf finds the first equal entry,
			// so only one of two duplicates is removed.
			Certifications.RemoveAt(Certifications.IndexOf(value.ToString()));
			await UpdateProfile();
			this.IsBusy = false;
		}, (obj) => !IsBusy);

	public ICommand EditNameCommand => new Command<object>(
		async (object x) =>
		{
			this.IsBusy = true;
			var result = await Application.Current.MainPage.DisplayPromptAsync(LanreVik.Resx.AppResources.ChangeYourName, "", initialValue: Name);

			if (!string.IsNullOrEmpty(result))
			{
				Name = result;
				await UpdateProfile();
			}

			this.IsBusy = false;
		}, (obj) => !IsBusy);

	public ICommand EditDescriptionCommand => new Command<object>(
		async (object x) =>
		{
			this.IsBusy = true;
			var result = await Application.Current.MainPage.DisplayPromptAsync(LanreVik.Resx.AppResources.DescribeYourself, "", initialValue: Description);

			if (!string.IsNullOrEmpty(result))
			{
				Description = result;
				await UpdateProfile();
			}

			this.IsBusy = false;
		}, (obj) => !IsBusy);

	public ICommand UploadImageCommand => new Command<object>(
		async (object x) =>
		{
			this.IsBusy = true;
			var result = await FilePicker.PickAsync(new PickOptions() { FileTypes = FilePickerFileType.Images });

			if (result != null)
			{
				var stream = await result.OpenReadAsync();

				// Copying into memory lets the same bytes be both uploaded and previewed. Position
				// is reset because CopyToAsync leaves it at the end, and ToArray copies every byte
				// whatever the Position.
				var memoryStream = new MemoryStream();
				await stream.CopyToAsync(memoryStream);
				var bytes = memoryStream.ToArray();
				var fileName = result.FileName;

                memoryStream.Position = 0;
				Image = ImageSource.FromStream(() => memoryStream);

				await backend.UploadProfilePhoto(bytes, fileName);
			}
			this.IsBusy = false;
		},
			(obj) => !IsBusy);


	private async Task UpdateProfile()
	{
		// Only a Name that FirstAndLastName accepts is split and saved. Description and
		// certifications go in the same call, so an invalid name holds them back too.
		var isValidName = Validator.FirstAndLastName(Name, out var first, out var last);
		if(isValidName)
		{
			await backend.CompleteAccount(first, last, Description, certifications: Certifications.ToList());
		}
	}
}
