// Stand-in for CommunityToolkit.Maui (not served here): the popup, status bar, behaviors and
// converter the app uses, under the toolkit's XAML namespace. A popup is not drawn: it is
// announced through Popup.Shown and listed in Popup.Open until it closes; whoever plays the user
// (the phone stand-in, a test) works it through its own controls, whose handlers call CloseAsync.
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Converters")]

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder)
        {
            return builder;
        }
    }

    public interface IPopupOptions
    {
        bool CanBeDismissedByTappingOutsideOfPopup { get; }
    }

    public class PopupOptions : IPopupOptions
    {
        public bool CanBeDismissedByTappingOutsideOfPopup { get; set; } = true;
        public Shadow Shadow { get; set; }
        public Shape Shape { get; set; }
    }
}

namespace CommunityToolkit.Maui.Core
{
    public interface IPopupResult
    {
    }

    public enum StatusBarStyle
    {
        Default,
        LightContent
    }
}

namespace CommunityToolkit.Maui.Core.Platform
{
    public static class StatusBar
    {
        public static void SetColor(Color color)
        {
        }

        public static void SetStyle(StatusBarStyle style)
        {
        }
    }
}

namespace CommunityToolkit.Maui.Views
{
    public class Popup : ContentView
    {
        static readonly List<Popup> open = new List<Popup>();

        TaskCompletionSource<IPopupResult> closed;

        /// <summary>
        /// Raised when a popup is shown over a page.
        /// </summary>
        public static event Action<Popup> Shown;

        /// <summary>
        /// Raised when a shown popup closes.
        /// </summary>
        public static event Action<Popup> Closed;

        /// <summary>
        /// The popups on screen, the top one last.
        /// </summary>
        public static IReadOnlyList<Popup> Open
        {
            get
            {
                lock (open)
                {
                    return open.ToList();
                }
            }
        }

        public IPopupOptions Options { get; private set; }

        internal Task<IPopupResult> Show(Page page, IPopupOptions options)
        {
            closed = new TaskCompletionSource<IPopupResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            Options = options ?? new PopupOptions();
            // The popup sits above the page, so it inherits what the page binds to.
            BindingContext ??= page.BindingContext;
            lock (open)
            {
                open.Add(this);
            }
            Shown?.Invoke(this);
            return closed.Task;
        }

        /// <summary>
        /// A tap outside the popup: it closes only when its options allow it.
        /// </summary>
        public bool TapOutside()
        {
            if (!Options.CanBeDismissedByTappingOutsideOfPopup)
            {
                return false;
            }
            return Close(new PopupResult());
        }

        public virtual Task CloseAsync(CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            Close(new PopupResult());
            return Task.CompletedTask;
        }

        bool Close(IPopupResult result)
        {
            lock (open)
            {
                if (!open.Remove(this))
                {
                    return false;
                }
            }
            Closed?.Invoke(this);
            closed.TrySetResult(result);
            return true;
        }

        sealed class PopupResult : IPopupResult
        {
        }
    }
}

namespace CommunityToolkit.Maui.Extensions
{
    public static class PopupExtensions
    {
        /// <summary>
        /// Shows the view as a popup over the page and completes when it closes. A view that is
        /// not a Popup is wrapped in one.
        /// </summary>
        public static Task<IPopupResult> ShowPopupAsync(this Page page, View view, IPopupOptions options = null, CancellationToken token = default)
        {
            ArgumentNullException.ThrowIfNull(page);
            var popup = view as Popup ?? new Popup { Content = view };
            var result = popup.Show(page, options);
            token.Register(() => popup.CloseAsync());
            return result;
        }
    }
}

namespace CommunityToolkit.Maui.Behaviors
{
    /// <summary>
    /// Base for the behaviors below: the behavior takes the binding context of the control it is
    /// attached to, so a Command bound in XAML resolves against the page's view model.
    /// </summary>
    public abstract class BaseBehavior<TView> : Behavior<TView> where TView : VisualElement
    {
        protected TView View { get; private set; }

        protected override void OnAttachedTo(TView bindable)
        {
            base.OnAttachedTo(bindable);
            View = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnViewBindingContextChanged;
        }

        protected override void OnDetachingFrom(TView bindable)
        {
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            View = null;
            base.OnDetachingFrom(bindable);
        }

        void OnViewBindingContextChanged(object sender, EventArgs e) => BindingContext = View?.BindingContext;
    }

    public class StatusBarBehavior : Behavior<Page>
    {
        public static readonly BindableProperty StatusBarColorProperty =
            BindableProperty.Create(nameof(StatusBarColor), typeof(Color), typeof(StatusBarBehavior), Colors.Transparent);

        public static readonly BindableProperty StatusBarStyleProperty =
            BindableProperty.Create(nameof(StatusBarStyle), typeof(StatusBarStyle), typeof(StatusBarBehavior), StatusBarStyle.Default);

        public Color StatusBarColor
        {
            get => (Color)GetValue(StatusBarColorProperty);
            set => SetValue(StatusBarColorProperty, value);
        }

        public StatusBarStyle StatusBarStyle
        {
            get => (StatusBarStyle)GetValue(StatusBarStyleProperty);
            set => SetValue(StatusBarStyleProperty, value);
        }

        Page page;

        protected override void OnAttachedTo(Page bindable)
        {
            base.OnAttachedTo(bindable);
            page = bindable;
            page.Appearing += OnPageAppearing;
        }

        protected override void OnDetachingFrom(Page bindable)
        {
            bindable.Appearing -= OnPageAppearing;
            page = null;
            base.OnDetachingFrom(bindable);
        }

        // The status bar takes the page's colours each time the page comes on screen.
        void OnPageAppearing(object sender, EventArgs e)
        {
            Core.Platform.StatusBar.SetColor(StatusBarColor);
            Core.Platform.StatusBar.SetStyle(StatusBarStyle);
        }
    }

    public class EventToCommandBehavior : BaseBehavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        EventInfo eventInfo;
        Delegate handler;

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{bindable.GetType().Name} has no event '{EventName}'");
            var method = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnTriggerHandled));
            handler = method.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            eventInfo?.RemoveEventHandler(bindable, handler);
            eventInfo = null;
            handler = null;
            base.OnDetachingFrom(bindable);
        }

        void OnTriggerHandled(object sender, EventArgs eventArgs)
        {
            // The event's arguments are the parameter.
            var parameter = GetResolvedEventArgs(eventArgs);
            if (Command?.CanExecute(parameter) == true)
            {
                Command.Execute(parameter);
            }
        }

        protected virtual object GetResolvedEventArgs(EventArgs eventArgs) => eventArgs;
    }

    /// <summary>
    /// Hands the command the event's arguments typed as TType (x:TypeArguments in XAML).
    /// </summary>
    public class EventToCommandBehavior<TType> : EventToCommandBehavior
    {
        protected override object GetResolvedEventArgs(EventArgs eventArgs) => eventArgs is TType typed ? typed : default(TType);
    }

    /// <summary>
    /// Runs Command once the user has stopped typing for StoppedTypingTimeThreshold milliseconds,
    /// when the text is at least MinimumLengthThreshold long. The text is the parameter.
    /// </summary>
    public class UserStoppedTypingBehavior : BaseBehavior<InputView>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(UserStoppedTypingBehavior));

        public static readonly BindableProperty StoppedTypingTimeThresholdProperty =
            BindableProperty.Create(nameof(StoppedTypingTimeThreshold), typeof(int), typeof(UserStoppedTypingBehavior), 1000);

        public static readonly BindableProperty MinimumLengthThresholdProperty =
            BindableProperty.Create(nameof(MinimumLengthThreshold), typeof(int), typeof(UserStoppedTypingBehavior), 0);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public int StoppedTypingTimeThreshold
        {
            get => (int)GetValue(StoppedTypingTimeThresholdProperty);
            set => SetValue(StoppedTypingTimeThresholdProperty, value);
        }

        public int MinimumLengthThreshold
        {
            get => (int)GetValue(MinimumLengthThresholdProperty);
            set => SetValue(MinimumLengthThresholdProperty, value);
        }

        CancellationTokenSource typing;

        protected override void OnAttachedTo(InputView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(InputView bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            typing?.Cancel();
            base.OnDetachingFrom(bindable);
        }

        async void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Each key press restarts the wait.
            typing?.Cancel();
            var current = typing = new CancellationTokenSource();
            var text = e.NewTextValue;

            try
            {
                await Task.Delay(StoppedTypingTimeThreshold, current.Token);
            }
            catch (TaskCanceledException)
            {
                return;
            }

            if ((text?.Length ?? 0) < MinimumLengthThreshold)
            {
                return;
            }

            // The command runs where the text changed, the UI thread of the page.
            void Run()
            {
                if (Command?.CanExecute(text) == true)
                {
                    Command.Execute(text);
                }
            }

            if (View?.Dispatcher is { } dispatcher && dispatcher.IsDispatchRequired)
            {
                dispatcher.Dispatch(Run);
            }
            else
            {
                Run();
            }
        }
    }
}

namespace CommunityToolkit.Maui.Converters
{
    public class InvertedBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b ? !b : throw new ArgumentException("Value is not a bool", nameof(value));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value, targetType, parameter, culture);
    }
}
