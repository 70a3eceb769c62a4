/*
 * Sends free-text feedback about a dive log identified by a reference string received in
 * Initialize, then closes the modal and thanks the user with a toast.
 */
using Controls.UserDialogs.Maui;
using LanreVik.Services;
using LanreVik.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using LanreVik.Resx;

namespace LanreVik.ViewModels
{
    public class DiveLogFeedbackViewModel : BaseViewModel
    {
        readonly IBackendService backend = DependencyService.Get<IBackendService>();

        /// <summary>
        /// Set only when Initialize receives a string; otherwise it stays null.
        /// </summary>
        string reference;
        string feedback;

        public string Feedback
        {
            get { return feedback; }
            set
            {
                SetProperty(ref feedback, value);
            }
        }

        public override async Task Initialize(object parameter)
        {
            if (parameter is string reference)
            {
                this.reference = reference;
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// The modal closes and the toast shows only after the backend accepts the feedback; a
        /// failure leaves the page open with the entered text intact.
        /// </summary>
        public ICommand SubmitCommand => new Command(async () =>
        {
            IsBusy = true;
            try
            {

            // If this throws, the finally block below resets IsBusy so the command is enabled
            // again.
            await backend.AddDiveLogFeedback(reference, Feedback);

            await App.NavigationService.PopModal();

            UserDialogs.Instance.ShowToast(new ToastConfig
            {
                Message = AppResources.ThankYouForYourFeedback,
                Position = ToastPosition.Top,
                BackgroundColor = Color.FromArgb("#FF8333")
            });

            }
            finally
            {
                IsBusy = false;
            }
        },
            () => !IsBusy);
    }
}
