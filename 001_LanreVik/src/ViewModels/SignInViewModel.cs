/*
 * Drives the sign-in screen: it holds the username and password fields, toggles password masking,
 * switches to sign-up, signs the user in and starts a password reset. LoginCommand clears any old
 * session and logs in with the entered credentials. When that password is shorter than the sign-up
 * minimum, it forces a new password through EnforceNewPassword before making MainPage the root.
 * ForgotPasswordCommand leads into this path by putting the entered email in Username and
 * relabelling the password field for the reset code.
 */
using System.Windows.Input;
using Controls.UserDialogs.Maui;
using LanreVik.Resx;
using LanreVik.ServiceModel;
using LanreVik.Services;
using LanreVik.Utility;
using LanreVik.ViewModels;
using LanreVik.Views;
using ServiceStack;

namespace LanreVik.ViewModels;

public class SignInViewModel : BaseViewModel
{
    private IBackendService Backend => DependencyService.Get<IBackendService>();
    private double usernameValidationHeight;

    public SignInViewModel()
    {
        PasswordPlaceholder = AppResources.Password;
    }

    /// <summary>
    /// Starts as the password label and becomes the reset-code label after a successful reset
    /// request.
    /// </summary>
    private string _passwordPlaceholder = AppResources.Password;

    public string PasswordPlaceholder
    {
        get => _passwordPlaceholder;
        set => SetProperty(ref _passwordPlaceholder, value);
    }

    private string username = string.Empty;

    public string Username
    {
        get => username;
        set => SetProperty(ref username, value);
    }

    /// <summary>
    /// True while the password entry masks its text; SwitchVisibilityCommand toggles it.
    /// </summary>
    private bool _pwIsPassword = true;

    public bool PasswordIsPassword
    {
        get => _pwIsPassword;
        set => SetProperty(ref _pwIsPassword, value);
    }

    private string password = string.Empty;

    public string Password
    {
        get => password;
        set => SetProperty(ref password, value);
    }

    public double UsernameValidationHeight
    {
        get => usernameValidationHeight;
        set => SetProperty(ref usernameValidationHeight, value);
    }

    private string usernameValidationText = string.Empty;

    public string UsernameValidationText
    {
        get => usernameValidationText;
        set => SetProperty(ref usernameValidationText, value);
    }

    public string _visibilityGlyph = "\ue8f5";

    public string VisibilityGlyph
    {
        get => _visibilityGlyph;
        set => SetProperty(ref _visibilityGlyph, value);
    }

    /// <summary>
    /// Flips masking and sets VisibilityGlyph to one of two fixed strings chosen by the new masking
    /// state, so the icon and the mask stay in step.
    /// </summary>
    public ICommand SwitchVisibilityCommand => new Command<object>(async x =>
    {
        IsBusy = true;
        PasswordIsPassword = !PasswordIsPassword;
        VisibilityGlyph = PasswordIsPassword ? "\ue8f5" : "\ue8f4";
        await Task.CompletedTask;
        IsBusy = false;
    }, (obj) => !IsBusy);

    /// <summary>
    /// Swaps the application's root page for a new sign-up page instead of navigating within the
    /// current stack.
    /// </summary>
    public ICommand SignUpCommand => new Command<object>(async x =>
    {
        IsBusy = true;
        Application.Current.MainPage = new SignUpPage();
        await Task.CompletedTask;
        IsBusy = false;
    }, (obj) => !IsBusy);

    public ICommand LoginCommand => new Command<object>(async x =>
    {
        LoginResponse login = null;
        try
        {
            // Logging out first ends any earlier session before the new login. The loading overlay
            // is shown only after that, and finally hides it whether the login succeeds or throws.
            await Backend.Logout();
            UserDialogs.Instance.ShowLoading();
            login = await Backend.Login(Username, Password);
        }
        catch (Exception ex)
        {
            // Any failure, including a failing Logout, is reported as one generic toast. It leaves
            // login null, so the screen stays as it is.
            UserDialogs.Instance.ShowToast(new ToastConfig
            {
                Message = $"ERROR TRY AGAIN",
                Position = ToastPosition.Bottom,
                BackgroundColor = Color.FromArgb("#FF8333")
            });
        }
        finally
        {
            UserDialogs.Instance.HideHud();
        }


        if (login != null)
        {
            // A successful login with a password shorter than SignUpViewModel.PasswordMinLength
            // must set a new password before the main page opens.
            if (Password.Length < SignUpViewModel.PasswordMinLength)
            {
                await EnforceNewPassword();
            }

            Application.Current.MainPage = new MainPage();
        }
    }, (obj) => !IsBusy);

    /// <summary>
    /// Loops until the user enters a new password of at least the minimum length and confirms it
    /// with identical text. It then saves the password with UpdatePassword and shows a confirmation
    /// toast. The first prompt repeats until it gets text long enough, since Cancel or empty input
    /// just prompts again. Example: "abc", when the minimum is longer than three, brings up the
    /// length alert and a new prompt.
    /// </summary>
    async Task EnforceNewPassword()
    {
        var bothSuccess = false;
        var newPassword1 = string.Empty;
        var newPassword2 = string.Empty;

        while (!bothSuccess)
        {
            await Dialogs.AlertAsync(AppResources.AfterCodeMessage);

            newPassword1 = string.Empty;
            while (newPassword1.IsNullOrEmpty())
            {
                var result = await Application.Current.MainPage.DisplayPromptAsync(AppResources.EnterNewPassword,
                    AppResources.Password, "Ok", "Cancel");
                if (!string.IsNullOrEmpty(result))
                {
                    if (result.Length < SignUpViewModel.PasswordMinLength)
                    {
                        await UserDialogs.Instance.AlertAsync(
                            $"Password should be at least {SignUpViewModel.PasswordMinLength} characters long");
                    }
                    else
                    {
                        newPassword1 = result;
                    }
                }
            }

            newPassword2 = string.Empty;

            while (newPassword2.IsNullOrEmpty())
            {
                var result = await Application.Current.MainPage.DisplayPromptAsync(AppResources.ConfirmNewPassword,
                    AppResources.Password, "Ok", "Cancel");

                // Cancel or empty input on the confirmation breaks out with bothSuccess still
                // false, so the outer loop restarts with the message and the first prompt.
                if (string.IsNullOrEmpty(result))
                {
                    break;
                }

                newPassword2 = result;

                if (newPassword2 != newPassword1)
                {
                    await UserDialogs.Instance.AlertAsync(AppResources.IncorrectPassword);
                    // Resetting to empty on a mismatch keeps this inner loop running for another
                    // confirmation attempt.
                    newPassword2 = string.Empty;
                }
                else
                {
                    bothSuccess = true;
                }
            }
        }

        await Backend.UpdatePassword(newPassword1);
        UserDialogs.Instance.ShowToast(new ToastConfig
        {
            Message = AppResources.PasswordChanged,
            Position = ToastPosition.Bottom,
            BackgroundColor = Color.FromArgb("#FF8333")
        });
    }

    /// <summary>
    /// Asks for an email address with an email keyboard and a 50-character limit; cancel or empty
    /// input sends nothing. IsBusy is set before the prompt and cleared after success, reported
    /// failure and caught exceptions alike.
    /// </summary>
    public ICommand ForgotPasswordCommand => new Command<object>(async o =>
    {
        IsBusy = true;
        var result = await Application.Current.MainPage.DisplayPromptAsync(AppResources.EmailAddress,
            AppResources.EmailAddressPasswordDescription, "OK", "Cancel", null, 50, Keyboard.Email);
        if (!string.IsNullOrEmpty(result))
        {
            try
            {
                var success = await Backend.ForgotPassword(result);
                if (success)
                {
                    UserDialogs.Instance.ShowToast(new ToastConfig
                    {
                        Message = AppResources.PasswordResetMailSent,
                        Position = ToastPosition.Bottom,
                        BackgroundColor = Color.FromArgb("#FF8333")
                    });
                    // The email becomes the username and the password field asks for the reset
                    // code, so the user types the code where the password goes for the next
                    // LoginCommand.
                    Username = result;
                    PasswordPlaceholder = AppResources.ResetCode;
                }
                else
                {
                    UserDialogs.Instance.ShowToast(new ToastConfig
                    {
                        Message = $"ERROR Sending Password Reset. Please contact us via info@diveguide.example",
                        Position = ToastPosition.Bottom,
                        BackgroundColor = Color.FromArgb("#FF8333")
                    });
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the request show their own message, unlike the fixed text used
                // when the backend reports failure.
                UserDialogs.Instance.ShowToast(new ToastConfig
                {
                    Message = ex.Message,
                    Position = ToastPosition.Bottom,
                    BackgroundColor = Color.FromArgb("#FF8333")
                });
            }
        }

        IsBusy = false;
    }, obj => !IsBusy);
}
