/*
 * Builds a list of photos picked from the device gallery. A single sentinel item flagged
 * IsLastItem is kept at the end of Photos. Each pick removes the sentinel, appends the new image
 * and re-appends the sentinel so it stays last. Deleting back down to only the sentinel empties
 * the list entirely.
 */
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Uitiity;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace LanreVik.ViewModels
{
    public class UploadPhotosViewModel : BaseViewModel
    {
        private IMultiMediaPickerService MediaPickerService => DependencyService.Get<IMultiMediaPickerService>();
        /// <summary>
        /// The same instance is reused, so Remove followed by Add moves it rather than creating a
        /// second trailing item.
        /// </summary>
        private readonly MediaFile lastPhoto = new MediaFile { IsLastItem = true };

        public ObservableRangeCollection<MediaFile> Photos { get; } = new ObservableRangeCollection<MediaFile>();

        public ICommand UploadPhotosCommand
        {
            get
            {
                return new Command(async () =>
                {
                    IsBusy = true;
                    try
                    {
                        var result = await MediaPicker.Default.PickPhotoAsync();
                        // A null result, such as a cancelled pick, leaves the list unchanged.
                        if (result != null)
                        {
                            // On an empty list this Remove does nothing, so the first pick yields
                            // two items: the photo, then the sentinel.
                            Photos.Remove(lastPhoto);
                            Photos.Add(new MediaFile { Path = result.FullPath, PreviewPath = result.FullPath, Type = MediaFileType.Image });
                            Photos.Add(lastPhoto);
                            OnPropertyChanged(nameof(Photos));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures are shown to the user with the exception's message instead of
                        // propagating.
                        await Application.Current.MainPage.DisplayAlert(Resx.AppResources.SomethingWrongOrMissing, ex.Message, "OK");
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }, () => !IsBusy);
            }
        }

        public ICommand DeletePhotoCommand
        {
            get
            {
                return new Command<MediaFile>((file) =>
                {
                    Photos.Remove(file);
                    // A count of one after removal means only the sentinel is left; for example,
                    // one photo plus the sentinel, minus the photo, leaves one item, which is then
                    // cleared.
                    if (Photos.Count == 1)
                    {
                        Photos.Clear();
                    }
                    OnPropertyChanged(nameof(Photos));
                });
            }
        }
    }
}
