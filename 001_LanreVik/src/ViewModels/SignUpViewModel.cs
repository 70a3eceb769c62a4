/*
 * Handles account creation and the two ways off this page. Sign-up first checks the username
 * against an email pattern and shows any failure inline. It then checks the password length and
 * reports a failure as a toast. Next it registers through the backend service, logs out, logs in
 * with the new credentials, and replaces the main page with the profile-completion page. The
 * try-out and sign-in commands simply replace the main page. Every command can run only while
 * IsBusy is false, so a second tap during a running command is refused.
 */
using System.Text.RegularExpressions;
using System.Windows.Input;
using Controls.UserDialogs.Maui;
using Obdalor.Common;
using Microsoft.Maui.Graphics;
using LanreVik.Resx;
using LanreVik.Services;
using LanreVik.ViewModels;
using LanreVik.Views;

namespace LanreVik.ViewModels
{
    public class SignUpViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved from DependencyService on every access, not stored in a field.
        /// </summary>
        private IBackendService backend { get { return DependencyService.Get<IBackendService>(); } }
        /// <summary>
        /// Static and writable, so a change affects every instance; both the length check and the
        /// toast text read it.
        /// </summary>
        public static int PasswordMinLength = 7;

        string username = string.Empty;
        string password = string.Empty;
        bool _pwIsPassword = true;
        /// <summary>
        /// 0 collapses the inline username message; the sign-up command sets 20 to show it.
        /// </summary>
        double usernameValidationHeight;
        string usernameValidationText = string.Empty;

        public SignUpViewModel()
        {
        }

        public string Username
        {
            get => username;
            set => SetProperty(ref username, value);
        }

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

        public bool PasswordIsPassword
        {
            get => _pwIsPassword;
            set => SetProperty(ref _pwIsPassword, value);
        }

        public string UsernameValidationText
        {
            get => usernameValidationText;
            set => SetProperty(ref usernameValidationText, value);
        }

        public string _visibilityGlyph = "\uE8F5";

        public string VisibilityGlyph
        {
            get => _visibilityGlyph;
            set => SetProperty(ref _visibilityGlyph, value);
        }

        /// <summary>
        /// Each read of this property builds a new Command.
        /// </summary>
        public ICommand SwitchVisibilityCommand => new Command((x) =>
        {
            IsBusy = true;
            PasswordIsPassword = !PasswordIsPassword;
            // The glyph tracks the masking state: masked shows the first glyph, unmasked the
            // second.
            VisibilityGlyph = PasswordIsPassword ? "\uE8F5" : "\uE8F4";
            IsBusy = false;
        }, (obj) => !IsBusy);

        public ICommand TryOutCommand => new Command(async (x) =>
            {
                IsBusy = true;

                // Replaces the whole main page rather than pushing onto a navigation stack. The
                // awaited completed task only gives the async lambda an await.
                Application.Current.MainPage = new MainPage();

                await Task.CompletedTask;

                IsBusy = false;
            }, (obj) => !IsBusy);

        public ICommand SignInCommand => new Command(async (x) =>
            {
                IsBusy = true;

                Application.Current.MainPage = new SignInPage();

                await Task.CompletedTask;

                IsBusy = false;
            }, (obj) => !IsBusy);

        public ICommand SignUpCommand => new Command(async (x) =>
            {
                try
                {
                    IsBusy = true;

                    // Clears any message left by a previous attempt before validating again.
                    UsernameValidationHeight = 0;
                    UsernameValidationText = "";

                    if (!Regex.IsMatch(Username, "^([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z0-9_\\-\\.]+)\\.([a-zA-Z]{2,5})$"))
                    {
                        UsernameValidationHeight = 20D;
                        UsernameValidationText = "Invalid email address";
                        return;
                    }

                    // With the minimum of 7, "abcdef" (6 characters) shows the toast and returns.
                    // The finally block still clears IsBusy.
                    if (Password?.Length < PasswordMinLength)
                    {
                        UserDialogs.Instance.ShowToast(new global::Controls.UserDialogs.Maui.ToastConfig()
                        {
                            Message = $"Password should be at least {PasswordMinLength} characters long",
                            Position = ToastPosition.Bottom,
                            BackgroundColor = Color.FromArgb("#FF8333")
                        });
                        return;
                    }

                    var registerResponse = await backend.Register(Username, Password);

                    // Only this error code is shown as a taken address; every other failure is
                    // reported and stops before logout and login.
                    if (registerResponse.ResponseStatus?.ErrorCode == "ArgumentException")
                    {
                        UsernameValidationHeight = 20D;
                        UsernameValidationText = "Email address already exists";
                        return;
                    }

                    if (registerResponse.ResponseStatus?.ErrorCode != null)
                    {
                        UserDialogs.Instance.ShowToast(new global::Controls.UserDialogs.Maui.ToastConfig()
                        {
                            Message = "Registration failed",
                            Position = ToastPosition.Bottom,
                            BackgroundColor = Color.FromArgb("#FF8333")
                        });
                        return;
                    }

                    // Ends any existing session before signing in as the newly registered user.
                    await backend.Logout();

                    await backend.Login(Username, Password);

                    Application.Current.MainPage = new CompleteProfilePage();
                }
                finally
                {
                    // Runs on every exit path, including the early returns and exceptions, so the
                    // commands become usable again.
                    IsBusy = false;
                }
            }, (obj) => !IsBusy);
    }
}
