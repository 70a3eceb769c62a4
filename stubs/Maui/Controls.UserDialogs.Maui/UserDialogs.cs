// Stand-in for Controls.UserDialogs.Maui (not served here): the dialogs the app calls. Nothing is
// drawn; each toast, alert, confirm, action sheet and loading indicator becomes a UserDialog that
// is announced through UserDialogs.Shown and listed in UserDialogs.Open until it is answered or
// hidden. Whoever plays the user (the phone stand-in, a test) reads Kind, Title, Message and
// Buttons, and answers with Answer(button), exactly as a tap on that button would.
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

namespace Controls.UserDialogs.Maui
{
    public enum UserDialogKind
    {
        Toast,
        Alert,
        Confirm,
        ActionSheet,
        Loading
    }

    /// <summary>
    /// One dialog as the user sees it. Toasts are never open: they are shown and pass by.
    /// </summary>
    public class UserDialog
    {
        readonly Action<string> onAnswer;

        internal UserDialog(UserDialogKind kind, string title, string message, IReadOnlyList<string> buttons, Action<string> onAnswer)
        {
            Kind = kind;
            Title = title;
            Message = message;
            Buttons = buttons;
            this.onAnswer = onAnswer;
        }

        public UserDialogKind Kind { get; }
        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }

        /// <summary>
        /// Taps the button with this text; the dialog closes and its action or task goes on.
        /// A text that is not one of the buttons is refused and the dialog stays open.
        /// </summary>
        public void Answer(string button)
        {
            if (!Buttons.Contains(button))
            {
                throw new ArgumentException($"No button '{button}' on this dialog", nameof(button));
            }
            if (UserDialogs.Close(this))
            {
                onAnswer?.Invoke(button);
            }
        }
    }

    public enum ToastPosition
    {
        Top,
        Bottom
    }

    public class ToastConfig
    {
        public string Message { get; set; }
        public ToastPosition Position { get; set; } = ToastPosition.Bottom;
        public Color BackgroundColor { get; set; }
    }

    public class ActionSheetConfig
    {
        internal readonly List<(string Text, Action Action)> Options = new List<(string, Action)>();
        internal string CancelText;
        internal Action CancelAction;
        internal bool HasCancel;

        public ActionSheetConfig SetUseBottomSheet(bool useBottomSheet)
        {
            return this;
        }

        public ActionSheetConfig Add(string text, Action action = null)
        {
            Options.Add((text, action));
            return this;
        }

        public ActionSheetConfig SetCancel(string cancel = null, Action action = null)
        {
            HasCancel = true;
            CancelText = cancel ?? "Cancel";
            CancelAction = action;
            return this;
        }
    }

    public interface IUserDialogs
    {
        IDisposable ShowToast(ToastConfig config);
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        IDisposable ActionSheet(ActionSheetConfig config);
        void ShowLoading(string title = null);
        void HideHud();
    }

    public static class UserDialogs
    {
        static readonly List<UserDialog> open = new List<UserDialog>();

        public static IUserDialogs Instance { get; } = new UserDialogsImplementation();

        /// <summary>
        /// Raised for every dialog and toast as it is shown.
        /// </summary>
        public static event Action<UserDialog> Shown;

        /// <summary>
        /// Raised when an open dialog closes: answered, cancelled or hidden.
        /// </summary>
        public static event Action<UserDialog> Closed;

        /// <summary>
        /// The dialogs waiting for the user, oldest first.
        /// </summary>
        public static IReadOnlyList<UserDialog> Open
        {
            get
            {
                lock (open)
                {
                    return open.ToList();
                }
            }
        }

        internal static void Show(UserDialog dialog, bool stays)
        {
            if (stays)
            {
                lock (open)
                {
                    open.Add(dialog);
                }
            }
            Shown?.Invoke(dialog);
        }

        internal static bool Close(UserDialog dialog)
        {
            lock (open)
            {
                if (!open.Remove(dialog))
                {
                    return false;
                }
            }
            Closed?.Invoke(dialog);
            return true;
        }

        sealed class Closer : IDisposable
        {
            readonly UserDialog dialog;

            public Closer(UserDialog dialog) => this.dialog = dialog;

            public void Dispose() => Close(dialog);
        }

        sealed class UserDialogsImplementation : IUserDialogs
        {
            const string Ok = "OK";
            const string Cancel = "Cancel";

            public IDisposable ShowToast(ToastConfig config)
            {
                var toast = new UserDialog(UserDialogKind.Toast, null, config.Message, Array.Empty<string>(), null);
                Show(toast, false);
                return new Closer(toast);
            }

            public IDisposable Alert(string message, string title = null, string okText = null)
            {
                var alert = new UserDialog(UserDialogKind.Alert, title, message, new[] { okText ?? Ok }, null);
                Show(alert, true);
                return new Closer(alert);
            }

            public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
            {
                var answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                var alert = new UserDialog(UserDialogKind.Alert, title, message, new[] { okText ?? Ok }, _ => answered.TrySetResult(true));
                cancelToken?.Register(() => { if (Close(alert)) answered.TrySetCanceled(); });
                Show(alert, true);
                return answered.Task;
            }

            public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
            {
                var answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                var ok = okText ?? Ok;
                var confirm = new UserDialog(UserDialogKind.Confirm, title, message, new[] { ok, cancelText ?? Cancel }, button => answered.TrySetResult(button == ok));
                cancelToken?.Register(() => { if (Close(confirm)) answered.TrySetCanceled(); });
                Show(confirm, true);
                return answered.Task;
            }

            public IDisposable ActionSheet(ActionSheetConfig config)
            {
                var buttons = config.Options.Select(x => x.Text).ToList();
                if (config.HasCancel)
                {
                    buttons.Add(config.CancelText);
                }
                var sheet = new UserDialog(UserDialogKind.ActionSheet, null, null, buttons, button =>
                {
                    var index = buttons.IndexOf(button);
                    var action = index < config.Options.Count ? config.Options[index].Action : config.CancelAction;
                    action?.Invoke();
                });
                Show(sheet, true);
                return new Closer(sheet);
            }

            public void ShowLoading(string title = null)
            {
                // One loading indicator at a time, as on a screen: showing it again keeps the one.
                if (Open.Any(x => x.Kind == UserDialogKind.Loading))
                {
                    return;
                }
                Show(new UserDialog(UserDialogKind.Loading, title, null, Array.Empty<string>(), null), true);
            }

            public void HideHud()
            {
                foreach (var loading in Open.Where(x => x.Kind == UserDialogKind.Loading))
                {
                    Close(loading);
                }
            }
        }
    }

    public static class MauiAppBuilderExtensions
    {
        /// <summary>
        /// The flag asks the package to follow the platform's activity; there is none to follow
        /// here. The action is the app's own setup step and runs.
        /// </summary>
        public static MauiAppBuilder UseUserDialogs(this MauiAppBuilder builder, bool registerLifecycleEvents = true, Action customize = null)
        {
            customize?.Invoke();
            return builder;
        }
    }
}
