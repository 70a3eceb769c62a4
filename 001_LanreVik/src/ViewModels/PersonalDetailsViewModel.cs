/*
 * Lets the user view and edit account details. The constructor loads the profile in the background
 * and fills Name and EmailAddress. SaveCommand writes the name back, and ChangePasswordCommand
 * walks through a chain of prompts. TerminateAccountCommand runs a two-step termination. The
 * loaded profile is shared state, and until it arrives saving does nothing.
 */
using System.ComponentModel;
using System.Windows.Input;
using LanreVik.ServiceModel;
using LanreVik.Services;
using LanreVik.Utility;

namespace LanreVik.ViewModels;

public class PersonalDetailsViewModel : BaseViewModel
{
    private readonly IBackendService backend = DependencyService.Get<IBackendService>(DependencyFetchTarget.GlobalInstance)!;

    private AccountProfileResponse? profile;
    private string? name;
    private string? emailAddress;
    /// <summary>
    /// Read directly by TerminateAccountCommand. Writes that bypass the StartedTerminate property
    /// raise no change notification.
    /// </summary>
    public bool startedTerminate;
    private string? terminationCode;

    public string? Name { get => name; set => SetProperty(ref name, value); }
    public string? EmailAddress { get => emailAddress; set => SetProperty(ref emailAddress, value); }

    public PersonalDetailsViewModel()
    {
        // The load is not awaited. Only a successful result fills the fields, so on failure Name,
        // EmailAddress and profile stay null.
        var cancellationToken = App.GetTimeOutToken(nameof(backend.GetMyProfile));
        backend.GetMyProfile(cancellationToken, false).Success((p) =>
        {
            profile = p;
            Name = profile.DisplayName;
            EmailAddress = profile.Email;
        });
    }

        public bool StartedTerminate
        {
            get => startedTerminate;
            set => SetProperty(ref startedTerminate, value);
        }

        public string? TerminationCode
        {
            get => terminationCode;
            set => SetProperty(ref terminationCode, value);
        }

    /// <summary>
    /// Resets termination to its first step each time the page is initialized.
    /// </summary>
    public override async Task Initialize(object parameter)
    {
        StartedTerminate = false;
        await Task.CompletedTask;
    }

    public ICommand ChangePasswordCommand => new Command(async () =>
    {
        var result = await Application.Current.MainPage.DisplayPromptAsync(Resx.AppResources.EnterCurrentPassword,
            Resx.AppResources.Password, "Ok", "Cancel");
        // An empty entry or Cancel ends the whole change without contacting the backend.
        if (string.IsNullOrEmpty(result))
            return;

        var currentPassword = result;

        // The current password is checked with the backend before a new one is asked for. A wrong
        // one ends the command after a toast.
        if (!await backend.IsPasswordValid(currentPassword))
        {
            var toastConfig = new global::Controls.UserDialogs.Maui.ToastConfig
                { Message = Resx.AppResources.IncorrectPassword, Position = global::Controls.UserDialogs.Maui.ToastPosition.Bottom, BackgroundColor = Color.FromArgb("#FF8333") };
            global::Controls.UserDialogs.Maui.UserDialogs.Instance.ShowToast(toastConfig);
            return;
        }

        string? newPassword1 = string.Empty;
        while (string.IsNullOrEmpty(newPassword1))
        {
            result = await Application.Current.MainPage.DisplayPromptAsync(Resx.AppResources.EnterNewPassword,
                Resx.AppResources.Password, "Ok", "Cancel");
            if (string.IsNullOrEmpty(result))
                return;

            // Entries that are too short show a toast and prompt again rather than ending the
            // command.
            if (result.Length < SignUpViewModel.PasswordMinLength)
            {
                var toastConfig = new global::Controls.UserDialogs.Maui.ToastConfig
                    { Message = $"Password should be at least {SignUpViewModel.PasswordMinLength} characters long", Position = global::Controls.UserDialogs.Maui.ToastPosition.Bottom, BackgroundColor = Color.FromArgb("#FF8333") };
                global::Controls.UserDialogs.Maui.UserDialogs.Instance.ShowToast(toastConfig);
                continue;
            }

            newPassword1 = result;
        }

        var newPassword2 = string.Empty;
        while (string.IsNullOrEmpty(newPassword2))
        {
            result = await Application.Current.MainPage.DisplayPromptAsync(Resx.AppResources.ConfirmNewPassword,
                Resx.AppResources.Password, "Ok", "Cancel");
            if (string.IsNullOrEmpty(result))
                return;

            newPassword2 = result;

            // A mismatch shows the incorrect-password toast and abandons the change. The user is
            // not asked for the confirmation again.
            if (newPassword2 != newPassword1)
            {
                var toastConfig = new global::Controls.UserDialogs.Maui.ToastConfig
                    { Message = Resx.AppResources.IncorrectPassword, Position = global::Controls.UserDialogs.Maui.ToastPosition.Bottom, BackgroundColor = Color.FromArgb("#FF8333") };
                global::Controls.UserDialogs.Maui.UserDialogs.Instance.ShowToast(toastConfig);
                return;
            }
        }

        // The first new password is sent only after it passed the length check and matched its
        // confirmation.
        await backend.UpdatePassword(newPassword1);
        var toastConfigOk = new global::Controls.UserDialogs.Maui.ToastConfig
            { Message = Resx.AppResources.PasswordChanged, Position = global::Controls.UserDialogs.Maui.ToastPosition.Bottom, BackgroundColor = Color.FromArgb("#FF8333") };
        global::Controls.UserDialogs.Maui.UserDialogs.Instance.ShowToast(toastConfigOk);
    }, () => IsBusy == false);

    public ICommand SaveCommand => new Command(async () =>
    {
        IsBusy = true;

        // Saves only when the profile is loaded and Name splits into a first and last name.
        // Description and certifications are sent back unchanged from the loaded profile.
        if (profile != null && Validator.FirstAndLastName(Name, out var firstName, out var lastName))
        {
            // profile is known to be non-null here because of the check above.
            await backend.CompleteAccount(firstName, lastName, profile!.Description, profile!.Certifications);
        }
        IsBusy = false;
    }, () => IsBusy == false);

    public ICommand TerminateAccountCommand => new Command(async () =>
    {
        // The first invocation only reveals the termination step. The second one acts on the
        // entered code.
        if (!startedTerminate)
        {
            StartedTerminate = true;
        }
        else
        {
            IsBusy = true;
            // Any code other than this fixed value does nothing beyond toggling IsBusy.
            if ("907865".Equals(terminationCode))
            {
                if (await Dialogs.ConfirmAsync(Resx.AppResources.TerminateAccount + "?") == true)
                {
                    // On success the session is logged out and the main page is replaced with the
                    // sign-in page before the toast appears.
                    if ( await backend.TerminateAccount())
                    {
                        await backend.Logout();
                        Application.Current.MainPage = new Views.SignInPage();

                        var toastConfig = new global::Controls.UserDialogs.Maui.ToastConfig
                            { Message = Resx.AppResources.AccountTerminated, Position = global::Controls.UserDialogs.Maui.ToastPosition.Bottom, BackgroundColor = Color.FromArgb("#FF8333") };
                        global::Controls.UserDialogs.Maui.UserDialogs.Instance.ShowToast(toastConfig);
                    }
                    else
                    {
                        // A failure from the backend keeps the user signed in and only shows this
                        // message.
                        const string errorMessage = "Error terminating account - please contact info@app-support.example";
                        var toastConfig = new global::Controls.UserDialogs.Maui.ToastConfig
                            { Message = errorMessage, Position = global::Controls.UserDialogs.Maui.ToastPosition.Bottom, BackgroundColor = Color.FromArgb("#FF8333") };
                        global::Controls.UserDialogs.Maui.UserDialogs.Instance.ShowToast(toastConfig);
                    }
                }
            }

            // Reset whatever the outcome of the code check and confirmation. StartedTerminate
            // stays true, so the next invocation checks the code again.
            IsBusy = false;
        }
    }, () => IsBusy == false);
}
