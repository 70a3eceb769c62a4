/*
 * Collects a user's name, description, certifications and an optional profile photo, then submits
 * them to complete the account. UploadImageCommand keeps the picked photo's bytes and file name in
 * fields, and CompleteCommand uploads them after CompleteAccount succeeds. Certifications are
 * added through a popup and removed by value. On success the app's main page becomes MainPage; on
 * error an alert shows the exception message and the page stays.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Extensions;
using LanreVik.Resx;
using LanreVik.Services;
using LanreVik.Utility;
using LanreVik.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using ServiceStack;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace LanreVik.ViewModels
{
    public class CompleteProfileViewModel : BaseViewModel
    {
        IBackendService Backend => DependencyService.Get<IBackendService>();

        /// <summary>
        /// Filled by UploadImageCommand; stays null, with an empty file name, when no photo is
        /// picked.
        /// </summary>
        byte[] imageBytes;
        string fullName = string.Empty;
        string description = string.Empty;
        public ObservableCollection<string> Certifications { get; } = new ObservableCollection<string>();

        string imageFileName = "";
        /// <summary>
        /// Placeholder avatar until a photo is picked.
        /// </summary>
        ImageSource image = "avatar_placeholder.png";

        public CompleteProfileViewModel()
        {
        }

        public string FullName
        {
            get { return fullName; }
            set
            {
                SetProperty(ref fullName, value);                
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                SetProperty(ref description, value);
            }
        }

        public ImageSource Image
        {
            get { return image; }
            set
            {
                SetProperty(ref image, value);
            }
        }


        /// <summary>
        /// Replaces the whole main page with a new SignUpPage rather than popping a navigation
        /// stack.
        /// </summary>
        public ICommand PreviousCommand => new Command(() =>
        {
            Application.Current.MainPage = new SignUpPage();
        });

        public ICommand CompleteCommand => new Command(async () =>
         {
             // Runs only when not already busy and FullName splits into a first and last name;
             // otherwise the tap does nothing.
             if(!IsBusy && Validator.FirstAndLastName(FullName, out var firstName, out var lastName))
             {
                 IsBusy = true;
                 
                 Backend.StartLoading();

                bool error = false;

                try
                {
                     await Backend.CompleteAccount(firstName, lastName, Description, Certifications.ToList());
                     // The photo upload comes after CompleteAccount, so a failing account call
                     // skips it.
                     await Backend.UploadProfilePhoto(imageBytes, imageFileName);


                 }
                 catch(Exception ex)
                 {
                     error = true;
                     await Application.Current.MainPage.DisplayAlert(
                        AppResources.SomethingWrongOrMissing, //title
                        ex.Message, //message
                        "OK" //cancel
                        );
                 }
                 finally
                 {
                     // The cleanup is dispatched to the UI thread because it changes bound state
                     // and may swap MainPage.
                     Application.Current?.Dispatcher.Dispatch(() =>
                     {
                         Backend.FinishLoading();
                         IsBusy = false;

                         if (!error)
                         {
                             Application.Current.MainPage = new MainPage();
                         }
                     });
                }
                
             }
         },
            () => !IsBusy);

        public ICommand UploadImageCommand => new Command(async () =>
        {
            IsBusy = true;

            try
            {
            var result = await MediaPicker.Default.PickPhotoAsync();
            if (result != null)
            {
                // The picked file is copied into memory so the same bytes serve both the later
                // upload and the preview.
                var stream = await result.OpenReadAsync();

                var memoryStream = new System.IO.MemoryStream();
                await stream.CopyToAsync(memoryStream);
                imageBytes = memoryStream.ToArray();
                imageFileName = result.FileName;


                memoryStream.Position = 0; // Reset the position for new Image.SetStream.
                // The factory returns the same MemoryStream each time it is invoked.
                Image = ImageSource.FromStream(() => memoryStream);
            }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert(
                    AppResources.SomethingWrongOrMissing, //title
                    ex.Message, //message
                    "OK" //cancel
                    );
            }
            finally
            {
                IsBusy = false;
            }
        },
            () => !IsBusy);

        public ICommand AddCertificationCommand => new Command(async () =>
        {
                var popup = new EntryPopup("Add a certification", "", false);
                // Awaits the popup, which cannot be dismissed by tapping outside it.
                var popupResult = await Application.Current.MainPage.ShowPopupAsync(popup, new CommunityToolkit.Maui.PopupOptions
                {
                    CanBeDismissedByTappingOutsideOfPopup = false,
                    Shadow = null,
                    Shape = null
                });

                // A null popup result adds nothing; the entered text is read from the popup
                // itself.
                if (popupResult != null)
                {
                    // Add nothing when empty
                    if (popup.GetValue().IsNullOrEmpty())
                    {
                        return;
                    }

                    Certifications.Add(popup.GetValue());
                }
        });

        public ICommand RemoveCertificationCommand => new Command(value =>
        {
            // Removes the first entry equal to the value's string, so only one of several
            // duplicate certifications is removed. The value must be in the list, since IndexOf
            // returns -1 otherwise and RemoveAt rejects that.
            Certifications.RemoveAt(Certifications.IndexOf(value.ToString()));
        });
    }
}
