/*
 * Collects free-text feedback and photos from the user and hands them to the device mail composer.
 * The Feedback text becomes the message body, and each photo in the embedded UploadPhotosViewModel
 * that has a file path becomes an attachment. SubmitCommand leaves the page before it opens the
 * composer. Any failure is reported in an alert built by ShowSendFailedAsync.
 */
namespace LanreVik.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanreVik.Services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;

public class FeedbackAndBugsViewModel : BaseViewModel
{
    private readonly IBackendService backend = DependencyService.Get<IBackendService>();
    private string feedback;
    /// <summary>
    /// Created together with this view model, so photos picked on the page are already here when
    /// the message is built.
    /// </summary>
    private UploadPhotosViewModel uploadPhotosViewModel = new UploadPhotosViewModel();

    public string Feedback
    {
        get => this.feedback;
        set => this.SetProperty(ref this.feedback, value);
    }

    public UploadPhotosViewModel UploadPhotosViewModel
    {
        get => this.uploadPhotosViewModel;
        set => SetProperty(ref this.uploadPhotosViewModel, value);
    }

    /// <summary>
    /// IsBusy is set for the whole submission and cleared in finally, so the command stays disabled
    /// until the composer call returns or fails.
    /// </summary>
    public ICommand SubmitCommand
    {
        get
        {
            return new Command(async () =>
            {
                try
                {
                    this.IsBusy = true;
                    var message = new EmailMessage
                    {
                        Subject = "Lanrevik verzoek",
                        Body = this.feedback,
                        To = new List<string>
                        {
                            "info@appmaker.example",
                        },
                    };

                    // Photos whose Path is null are skipped, because an EmailAttachment needs a
                    // file path.
                    foreach (var attachment in this.uploadPhotosViewModel.Photos.Where(x => x.Path != null))
                    {
                        message.Attachments.Add(new EmailAttachment(attachment.Path));
                    }

                    // The page is left before the composer opens, so a failure alert appears over
                    // the previous page.
                    await App.NavigationService.GoBack();
                    await Email.ComposeAsync(message);
                }
                catch (FeatureNotSupportedException ex)
                {
                    await ShowSendFailedAsync(ex);
                }
                catch (Exception ex)
                {
                    await ShowSendFailedAsync(ex);
                }
                finally
                {
                    this.IsBusy = false;
                }
            }, () => !this.IsBusy);
        }
    }

    /// <summary>
    /// Shows the exception message under a localized title, with a single OK button.
    /// </summary>
    private static Task ShowSendFailedAsync(Exception ex) =>
        Application.Current.MainPage.DisplayAlert(Resx.AppResources.SomethingWrongOrMissing, ex.Message, "OK");
}
