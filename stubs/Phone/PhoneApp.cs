// Stand-in for what Android does to run the app: points it at the backend, hands it the device id,
// builds it from MauiProgram.CreateMauiApp(), opens its window and runs the window's lifecycle
// (so App.OnStart runs), shows its dialogs (MAUI's alerts, prompts and action sheets, the
// UserDialogs package's, the toolkit's popups) and tells when it is idle.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using CommunityToolkit.Maui.Views;
using Controls.UserDialogs.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;
using Plugin.StoreReview;

namespace LanreVik.Phone;

public sealed class PhoneApp : IDisposable
{
    private readonly List<Dialog> dialogs = new();
    private readonly HttpWatch http = new();
    private static readonly PropertyInfo platformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    private static readonly PropertyInfo loadedFired = typeof(VisualElement).GetProperty("IsLoadedFired", BindingFlags.Instance | BindingFlags.NonPublic);
    private static readonly MethodInfo sendLoaded = typeof(VisualElement).GetMethod("SendLoaded", BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(bool) });

    public PhoneApp(Handset handset, string backendUrl)
    {
        Handset = handset;
        BackendUrl = backendUrl;
    }

    public Handset Handset { get; }
    public string BackendUrl { get; }
    public App App { get; private set; }
    public Window Window { get; private set; }

    /// <summary>
    /// The screen as the window opened, before the app's start-up ran.
    /// </summary>
    public string Opening { get; private set; }

    /// <summary>
    /// What passed by since it was last read: toasts, review requests, faults the app did not catch.
    /// </summary>
    public ConcurrentQueue<string> Passing { get; } = new();

    /// <summary>
    /// The dialogs and popups waiting for the user, oldest first; the last one is on top.
    /// </summary>
    public IReadOnlyList<Dialog> Dialogs
    {
        get
        {
            lock (dialogs)
            {
                return dialogs.ToList();
            }
        }
    }

    /// <summary>
    /// Whether the loading indicator is showing.
    /// </summary>
    public bool Loading => UserDialogs.Open.Any(x => x.Kind == UserDialogKind.Loading);

    /// <summary>
    /// Starts the app as the launcher does: the app is built, its window opened and brought to the
    /// front; then the phone waits until it is idle.
    /// </summary>
    public void Start()
    {
        Handset.Install();
        UserDialogs.Shown += OnUserDialogShown;
        UserDialogs.Closed += OnUserDialogClosed;
        Popup.Shown += OnPopupShown;
        Popup.Closed += OnPopupClosed;
        StoreReviewImplementation.Requested += OnReviewRequested;

        // As MainActivity does before the app is built.
        App.BackendUrl = BackendUrl;
        App.CdnUrl = BackendUrl;
        App.IdService = new DeviceId(Handset.DataFolder);

        OnUi(() =>
        {
            var mauiApp = MauiProgram.CreateMauiApp();
            App = (App)mauiApp.Services.GetRequiredService<IApplication>();
            var context = new MauiContext(new PhoneServices(mauiApp.Services, this));
            var window = ((IApplication)App).CreateWindow(new ActivationState(context));
            var handler = new WindowHandler();
            handler.SetMauiContext(context);
            handler.SetVirtualView(window);
            Window = (Window)window;
            // What the window shows as it opens, before App.OnStart swaps the page.
            Opening = Screen.Read(this).Print();
            window.Created();
            window.Activated();
            window.Resumed();
        });
        WaitIdle();
    }

    /// <summary>
    /// Runs the action on the UI thread, as a touch does, and waits for it.
    /// </summary>
    public void OnUi(Action action) => Handset.Ui.Invoke(action);

    public T OnUi<T>(Func<T> read)
    {
        T result = default;
        OnUi(() => { result = read(); });
        return result;
    }

    /// <summary>
    /// Waits until the UI thread has had nothing to do for a moment and no request to the
    /// backend is under way or just answered, or the timeout passes (30 seconds by default).
    /// </summary>
    public bool WaitIdle(TimeSpan? timeout = null)
    {
        var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
        while (DateTime.UtcNow < end)
        {
            // An answer is read and handled after its request ends, often off the UI thread and
            // followed by the next request: the network counts as busy for a second after.
            if (http.Quiet(TimeSpan.FromSeconds(1)) && Handset.Ui.WaitIdle(end - DateTime.UtcNow) && http.Quiet(TimeSpan.FromSeconds(1)))
            {
                // Pages that came on screen are drawn now; what they waited for goes on.
                if (!OnUi(ShowPages))
                {
                    return true;
                }
            }
            Thread.Sleep(20);
        }
        return false;
    }

    /// <summary>
    /// Marks the window's pages as drawn, as a platform does once a page has its handler (a page
    /// keeps its dialogs until then), and raises Loaded for the views that came on screen. True
    /// when something was new.
    /// </summary>
    private bool ShowPages()
    {
        // A platform subscribes the window to its dialogs when the window's page is drawn, and
        // again for each new page.
        var alerts = typeof(Window).GetProperty("AlertManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
        if (alerts.GetType().GetProperty("Subscription", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(alerts) == null)
        {
            alerts.GetType().GetMethod("Subscribe").Invoke(alerts, null);
        }
        var shown = false;
        var root = Window?.Page;
        var modals = root?.Navigation.ModalStack ?? Array.Empty<Page>();
        foreach (var page in modals.Prepend(root).SelectMany(Pages).ToList())
        {
            if (!(bool)platformEnabled.GetValue(page))
            {
                platformEnabled.SetValue(page, true);
                shown = true;
            }
        }

        // What is on the screen is loaded: the top page (a modal, the current tab, the top of its
        // navigation) with its views, and the open popups.
        Page top = modals.LastOrDefault() ?? root;
        var onScreen = new List<Element>();
        while (top != null)
        {
            onScreen.Add(top);
            top = top switch
            {
                TabbedPage tabs => tabs.CurrentPage,
                NavigationPage navigation => navigation.CurrentPage,
                FlyoutPage flyout => flyout.Detail,
                _ => null,
            };
        }
        onScreen.AddRange(Popup.Open);
        foreach (var element in onScreen.SelectMany(Descendants).OfType<VisualElement>().ToList())
        {
            if (!(bool)loadedFired.GetValue(element))
            {
                sendLoaded.Invoke(element, new object[] { false });
                if (element is DatePicker date)
                {
                    date.FocusChangeRequested += OnDateFocus;
                }
                shown = true;
            }
        }
        return shown;
    }

    private static IEnumerable<Element> Descendants(Element element)
    {
        yield return element;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        {
            foreach (var descendant in Descendants(child))
            {
                yield return descendant;
            }
        }
    }

    private static IEnumerable<Page> Pages(Page page)
    {
        if (page == null)
        {
            yield break;
        }
        yield return page;
        var children = page switch
        {
            TabbedPage tabs => tabs.Children.AsEnumerable(),
            NavigationPage navigation => navigation.Navigation.NavigationStack,
            FlyoutPage flyout => new[] { flyout.Flyout, flyout.Detail },
            _ => Enumerable.Empty<Page>(),
        };
        foreach (var child in children)
        {
            foreach (var descendant in Pages(child))
            {
                yield return descendant;
            }
        }
    }

    /// <summary>
    /// Sends the app to the background and closes its window, as leaving the app does.
    /// </summary>
    public void Quit()
    {
        if (Window != null)
        {
            OnUi(() =>
            {
                IWindow window = Window;
                window.Deactivated();
                window.Stopped();
                window.Destroying();
            });
        }
    }

    public void Dispose()
    {
        UserDialogs.Shown -= OnUserDialogShown;
        UserDialogs.Closed -= OnUserDialogClosed;
        Popup.Shown -= OnPopupShown;
        Popup.Closed -= OnPopupClosed;
        StoreReviewImplementation.Requested -= OnReviewRequested;
        http.Dispose();
    }

    /// <summary>
    /// The faults that escaped the app's own handlers since last read, as a phone's crash log.
    /// </summary>
    public IEnumerable<Exception> TakeFaults()
    {
        while (Handset.Ui.Unhandled.TryDequeue(out var fault))
        {
            yield return fault;
        }
    }

    private void Add(Dialog dialog)
    {
        lock (dialogs)
        {
            dialogs.Add(dialog);
        }
    }

    private void Remove(object source)
    {
        lock (dialogs)
        {
            dialogs.RemoveAll(x => x.Source == source);
        }
    }

    private void OnUserDialogShown(UserDialog dialog)
    {
        switch (dialog.Kind)
        {
            case UserDialogKind.Toast:
                Passing.Enqueue($"toast: {dialog.Message}");
                break;
            case UserDialogKind.Loading:
                break;
            default:
                var kind = dialog.Kind == UserDialogKind.ActionSheet ? "action sheet" : dialog.Kind.ToString().ToLowerInvariant();
                Add(new Dialog(dialog, kind, dialog.Title, dialog.Message, dialog.Buttons, (button, _) => dialog.Answer(button)));
                break;
        }
    }

    private void OnUserDialogClosed(UserDialog dialog) => Remove(dialog);

    private void OnPopupShown(Popup popup) =>
        Add(new Dialog(popup, "popup", popup.GetType().Name, null, Array.Empty<string>(), null));

    private void OnPopupClosed(Popup popup) => Remove(popup);

    // A date picker given the focus opens the date dialog, as on Android (also one kept hidden,
    // whose calendar button opens it): OK with a date (yyyy-MM-dd) sets it.
    private void OnDateFocus(object sender, VisualElement.FocusRequestArgs request)
    {
        var date = (DatePicker)sender;
        request.Result = request.Focus;
        if (request.Focus && !dialogs.Any(x => x.Source == date))
        {
            Add(new Dialog(date, "date", null, date.Date?.ToString("d", CultureInfo.CurrentCulture), new[] { "OK", "Cancel" }, (button, text) =>
            {
                Remove(date);
                if (button == "OK" && text != null)
                {
                    date.Date = DateTime.Parse(text, CultureInfo.InvariantCulture);
                }
            }));
        }
    }

    private void OnReviewRequested(bool testMode) => Passing.Enqueue("store: the app asks for a review");

    // MAUI's own alerts, prompts and action sheets, which a platform draws: each waits as an open
    // dialog until it is answered.
    private Task<bool> ShowAlert(Page page, AlertArguments arguments)
    {
        var answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        var buttons = new[] { arguments.Accept, arguments.Cancel }.Where(x => x != null).ToList();
        Dialog dialog = null;
        dialog = new Dialog(arguments, "alert", arguments.Title, arguments.Message, buttons, (button, _) =>
        {
            Remove(arguments);
            answered.TrySetResult(button == arguments.Accept);
        });
        Add(dialog);
        return answered.Task;
    }

    private Task<string> ShowPrompt(Page page, PromptArguments arguments)
    {
        var answered = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        var buttons = new[] { arguments.Accept, arguments.Cancel }.Where(x => x != null).ToList();
        Add(new Dialog(arguments, "prompt", arguments.Title, arguments.Message, buttons, (button, text) =>
        {
            Remove(arguments);
            // The prompt's field starts with the initial value; a text given replaces it.
            answered.TrySetResult(button == arguments.Accept ? text ?? arguments.InitialValue ?? string.Empty : null);
        })
        { Placeholder = arguments.Placeholder });
        return answered.Task;
    }

    private Task<string> ShowActionSheet(Page page, ActionSheetArguments arguments)
    {
        var answered = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        var buttons = (arguments.Buttons ?? Enumerable.Empty<string>()).Append(arguments.Destruction).Append(arguments.Cancel).Where(x => x != null).ToList();
        Add(new Dialog(arguments, "action sheet", arguments.Title, null, buttons, (button, _) =>
        {
            Remove(arguments);
            answered.TrySetResult(button);
        }));
        return answered.Task;
    }

    /// <summary>
    /// The app's services, with the dialogs the phone draws: MAUI looks for them under these
    /// keys when the window opens.
    /// </summary>
    private sealed class PhoneServices : IServiceProvider, IKeyedServiceProvider
    {
        private readonly IServiceProvider services;
        private readonly Dictionary<string, object> dialogs;

        public PhoneServices(IServiceProvider services, PhoneApp phone)
        {
            this.services = services;
            dialogs = new Dictionary<string, object>
            {
                ["Microsoft.Maui.Controls.DisplayAlert"] = new Func<Page, AlertArguments, Task<bool>>(phone.ShowAlert),
                ["Microsoft.Maui.Controls.DisplayPrompt"] = new Func<Page, PromptArguments, Task<string>>(phone.ShowPrompt),
                ["Microsoft.Maui.Controls.DisplayActionSheet"] = new Func<Page, ActionSheetArguments, Task<string>>(phone.ShowActionSheet),
            };
        }

        public object GetService(Type serviceType) => services.GetService(serviceType);

        public object GetKeyedService(Type serviceType, object serviceKey) =>
            serviceKey is string key && dialogs.TryGetValue(key, out var dialog) && serviceType.IsInstanceOfType(dialog)
                ? dialog
                : (services as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

        public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
            GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} under {serviceKey}");
    }

    /// <summary>
    /// The window's handler: the window has no platform view to draw, only the context its
    /// pages and dialogs are served from.
    /// </summary>
    private sealed class WindowHandler : ElementHandler<IWindow, object>
    {
        public WindowHandler() : base(ElementMapper)
        {
        }

        protected override object CreatePlatformElement() => new object();
    }

    /// <summary>
    /// Counts the app's HTTP requests under way, from the events .NET's HTTP client reports.
    /// </summary>
    private sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
    {
        private readonly IDisposable listeners;
        private readonly List<IDisposable> subscriptions = new();
        private int inFlight;
        private long lastEvent;

        public HttpWatch() => listeners = DiagnosticListener.AllListeners.Subscribe(this);

        public int InFlight => Volatile.Read(ref inFlight);

        /// <summary>
        /// No request under way and none for this long.
        /// </summary>
        public bool Quiet(TimeSpan time) => InFlight == 0 && DateTime.UtcNow.Ticks - Interlocked.Read(ref lastEvent) > time.Ticks;

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                lock (subscriptions)
                {
                    subscriptions.Add(listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut")));
                }
            }
        }

        public void OnNext(KeyValuePair<string, object> value)
        {
            Interlocked.Exchange(ref lastEvent, DateTime.UtcNow.Ticks);
            if (value.Key == "System.Net.Http.HttpRequestOut.Start")
            {
                Interlocked.Increment(ref inFlight);
            }
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
            {
                Interlocked.Decrement(ref inFlight);
            }
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        public void Dispose()
        {
            listeners.Dispose();
            lock (subscriptions)
            {
                subscriptions.ForEach(x => x.Dispose());
            }
        }
    }
}

/// <summary>
/// One dialog or popup as the user sees it, and how to answer it: a button, and for a prompt
/// the text typed first.
/// </summary>
public sealed class Dialog
{
    private readonly Action<string, string> answer;

    public Dialog(object source, string kind, string title, string message, IReadOnlyList<string> buttons, Action<string, string> answer)
    {
        Source = source;
        Kind = kind;
        Title = title;
        Message = message;
        Buttons = buttons;
        this.answer = answer;
    }

    public object Source { get; }
    public string Kind { get; }
    public string Title { get; }
    public string Message { get; }
    public string Placeholder { get; init; }
    public IReadOnlyList<string> Buttons { get; }

    /// <summary>
    /// A popup is answered through its own controls, not here.
    /// </summary>
    public bool IsPopup => Source is Popup;

    public void Answer(string button, string text) => answer(button, text);
}
