// Stand-in for the phone's touch screen and sensors: the commands a user gives the phone, one a
// line, each done as a touch or a sensor reading would be, on the UI thread. After each, the phone
// waits until the app is idle and answers with the screen; a command it does not know, or a
// target that is not on the screen, is answered with one error line and changes nothing.
using System.Globalization;
using System.Reflection;
using System.Text;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanreVik.Phone;

public sealed class Commands
{
    public const string Help = "commands: screen | tap TEXT [#n] | type FIELD TEXT | pick FIELD VALUE | scroll | back | answer BUTTON [TEXT] | gps LAT LON | photo FILE | wait MS | quit";

    private static readonly MethodInfo sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic);

    private readonly PhoneApp phone;
    private TimeSpan settle;

    public Commands(PhoneApp phone) => this.phone = phone;

    public bool Quit { get; private set; }

    /// <summary>
    /// Does one command and answers with what the phone shows after it.
    /// </summary>
    public string Run(string line)
    {
        var words = Split(line);
        if (words.Count == 0)
        {
            return null;
        }
        var command = words[0].ToLowerInvariant();
        var rest = words.Skip(1).ToList();
        string error;
        try
        {
            error = command switch
            {
                "screen" => null,
                "tap" => Tap(rest),
                "type" => Type(rest),
                "pick" => Pick(rest),
                "scroll" => Scroll(),
                "back" => Back(),
                "answer" => Answer(rest),
                "gps" => Gps(rest),
                "photo" => Photo(rest),
                "wait" => Wait(rest),
                "quit" => Leave(),
                _ => $"unknown command '{words[0]}'; {Help}",
            };
        }
        catch (Exception e)
        {
            error = $"{command} failed: {e.GetBaseException().Message}";
        }
        if (error != null)
        {
            return "error: " + error;
        }
        if (Quit)
        {
            return "(the app is closed)";
        }
        Thread.Sleep(settle);
        settle = TimeSpan.Zero;
        phone.WaitIdle();
        return Show();
    }

    /// <summary>
    /// The screen, then what passed by since the last time: toasts, what the app opened outside
    /// itself, faults it did not catch.
    /// </summary>
    public string Show()
    {
        var text = new StringBuilder(phone.OnUi(() => Screen.Read(phone)).Print());
        if (phone.Loading)
        {
            text.AppendLine().Append("(loading)");
        }
        while (phone.Passing.TryDequeue(out var passed))
        {
            text.AppendLine().Append(passed);
        }
        while (phone.Handset.Opened.TryDequeue(out var opened))
        {
            text.AppendLine().Append("opened ").Append(opened);
        }
        foreach (var fault in phone.TakeFaults())
        {
            text.AppendLine().Append("app fault: ").Append(fault.GetType().Name).Append(": ").Append(fault.Message);
        }
        return text.ToString();
    }

    private string Tap(List<string> words)
    {
        var nth = 1;
        if (words.Count > 1 && words[^1].StartsWith('#') && int.TryParse(words[^1][1..], out var n) && n > 0)
        {
            nth = n;
            words = words.Take(words.Count - 1).ToList();
        }
        var target = string.Join(" ", words);
        if (target.Length == 0)
        {
            return "tap what? tap TEXT [#n]";
        }
        return OnScreen(screen =>
        {
            var found = new List<Action>();
            if (screen.Tabs != null && screen.Popup == null)
            {
                var tabs = screen.Tabs;
                var children = tabs.Children.ToList();
                for (var i = 0; i < children.Count; i++)
                {
                    var tab = children[i];
                    if (Shown.Same(Screen.TabName(tab, i), target))
                    {
                        found.Add(() => tabs.CurrentPage = tab);
                    }
                }
            }
            foreach (var thing in screen.Things.Where(x => x.Matches(target)))
            {
                found.Add(() => Touch(thing));
            }
            if (found.Count < nth)
            {
                return found.Count == 0 ? $"'{target}' is not on the screen" : $"'{target}' is on the screen {found.Count} time(s), not {nth}";
            }
            found[nth - 1]();
            return null;
        });
    }

    private void Touch(Shown thing)
    {
        switch (thing.Element)
        {
            case ToolbarItem item:
                ((IMenuItemController)item).Activate();
                return;
            // A disabled button makes the command fail with an error here; on a real screen a tap
            // on a disabled button simply does nothing.
            case Button button when thing.Kind == "button":
                Enabled(button);
                button.SendClicked();
                return;
            case ImageButton imageButton when thing.Kind == "button":
                Enabled(imageButton);
                imageButton.SendClicked();
                return;
            case Switch toggle:
                toggle.IsToggled = !toggle.IsToggled;
                return;
            case CheckBox check:
                check.IsChecked = !check.IsChecked;
                return;
        }
        if (thing.Kind == "item")
        {
            TouchItem(thing);
            return;
        }
        if (thing.Tappable == null)
        {
            throw new InvalidOperationException($"'{thing.Text}' is a {thing.Kind}; nothing happens on a tap there");
        }
        SendTap(thing.Tappable);
    }

    /// <summary>
    /// A tap on a list item: what its template reacts to, else the list's selection or item tap.
    /// </summary>
    private static void TouchItem(Shown thing)
    {
        var tappable = Descendants(thing.Element).OfType<View>().FirstOrDefault(x => x.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
        if (tappable != null)
        {
            SendTap(tappable);
            return;
        }
        switch (thing.List)
        {
            case ListView list:
                var index = list.ItemsSource.Cast<object>().ToList().IndexOf(thing.Item);
                list.NotifyRowTapped(index, thing.Content as Cell);
                return;
            case SelectableItemsView selectable when selectable.SelectionMode != SelectionMode.None:
                selectable.SelectedItem = thing.Item;
                return;
        }
        throw new InvalidOperationException("nothing happens on a tap on that item");
    }

    private static IEnumerable<Element> Descendants(Element element)
    {
        if (element == null)
        {
            yield break;
        }
        yield return element;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        {
            foreach (var descendant in Descendants(child))
            {
                yield return descendant;
            }
        }
    }

    private static void SendTap(View view)
    {
        Enabled(view);
        // The tap goes straight to each single-tap recognizer on the view, found by its text
        // rather than by where a finger lands, so a view covered by another one still gets it.
        foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(x => x.NumberOfTapsRequired <= 1).ToList())
        {
            sendTapped.Invoke(gesture, new object[] { view, null });
        }
    }

    private static void Enabled(VisualElement element)
    {
        if (!element.IsEnabled)
        {
            throw new InvalidOperationException("it is disabled");
        }
    }

    private string Type(List<string> words) => Fill(words, "type FIELD TEXT", thing => thing.Element is InputView, (thing, text) =>
    {
        var input = (InputView)thing.Element;
        if (input.IsReadOnly || !input.IsEnabled)
        {
            throw new InvalidOperationException("that field takes no typing");
        }
        // The whole text arrives in one assignment, so the field sees a single change to its final
        // text; a keyboard changes Text once per keystroke.
        input.Text = text;
        // Then the user stops typing: a field that acts on that gets its pause.
        var pause = input.Behaviors.OfType<UserStoppedTypingBehavior>().Select(x => x.StoppedTypingTimeThreshold).DefaultIfEmpty(0).Max();
        settle = TimeSpan.FromMilliseconds(pause > 0 ? pause + 100 : 0);
    });

    private string Pick(List<string> words) => Fill(words, "pick FIELD VALUE", thing => thing.Element is Picker or DatePicker or TimePicker or Switch or CheckBox or Slider or Stepper, (thing, value) =>
    {
        switch (thing.Element)
        {
            case Picker picker:
                var index = picker.Items.ToList().FindIndex(x => Shown.Same(x, value));
                if (index < 0)
                {
                    throw new InvalidOperationException($"'{value}' is not one of: {string.Join(", ", picker.Items)}");
                }
                // The choice is set directly by index; no list of choices opens first, as it would
                // when a real picker is tapped.
                picker.SelectedIndex = index;
                return;
            case DatePicker date:
                // The date is set directly from invariant text such as 2024-05-01, with no
                // calendar dialog in between.
                date.Date = DateTime.Parse(value, CultureInfo.InvariantCulture);
                return;
            case TimePicker time:
                time.Time = TimeSpan.Parse(value, CultureInfo.InvariantCulture);
                return;
            case Switch toggle:
                toggle.IsToggled = On(value);
                return;
            case CheckBox check:
                check.IsChecked = On(value);
                return;
            case Slider slider:
                slider.Value = double.Parse(value, CultureInfo.InvariantCulture);
                return;
            case Stepper stepper:
                stepper.Value = double.Parse(value, CultureInfo.InvariantCulture);
                return;
        }
    });

    private static bool On(string value) => value.ToLowerInvariant() switch
    {
        "on" or "true" or "yes" or "1" or "checked" => true,
        "off" or "false" or "no" or "0" or "unchecked" => false,
        _ => throw new InvalidOperationException($"'{value}' is neither on nor off"),
    };

    /// <summary>
    /// Finds the field the first words name (its placeholder or title, AutomationId, x:Name, or
    /// the label just before it; the longest name that fits) and hands it the remaining words.
    /// </summary>
    private string Fill(List<string> words, string usage, Func<Shown, bool> kind, Action<Shown, string> fill)
    {
        if (words.Count == 0)
        {
            return "which field? " + usage;
        }
        return OnScreen(screen =>
        {
            var fields = screen.Things.Select((thing, i) => (thing, label: i > 0 && screen.Things[i - 1].Kind == "label" ? screen.Things[i - 1].Text : null))
                .Where(x => kind(x.thing))
                .ToList();
            // A whole name first; else the start of a placeholder ("Password" for "Password (at
            // least 7 characters)").
            foreach (var whole in new[] { true, false })
            {
                for (var take = words.Count; take >= 1; take--)
                {
                    var name = string.Join(" ", words.Take(take));
                    var field = fields.FirstOrDefault(x => whole
                        ? x.thing.Matches(name) || Shown.Same(x.thing.Text?.Trim('[', ']'), name) || Shown.Same(x.label, name)
                        : x.thing.Text?.TrimStart('[').StartsWith(name + " ", StringComparison.OrdinalIgnoreCase) == true);
                    if (field.thing != null)
                    {
                        fill(field.thing, string.Join(" ", words.Skip(take)));
                        return null;
                    }
                }
            }
            return $"no field '{words[0]}…' on the screen";
        });
    }

    private string Scroll() => OnScreen(screen =>
    {
        var list = screen.Things.Where(x => x.Kind == "item").Select(x => x.List).OfType<ItemsView>().FirstOrDefault(x => x.RemainingItemsThresholdReachedCommand != null || x.RemainingItemsThreshold >= 0);
        if (list == null)
        {
            return "there is no list on the screen that loads more";
        }
        // Nothing moves: no list is scrolled. The first list that loads more is told straight away
        // that its remaining-items threshold was reached, as if the user had scrolled down to it.
        list.SendRemainingItemsThresholdReached();
        return null;
    });

    private string Back() => OnScreen(screen =>
    {
        var top = screen.Dialogs.LastOrDefault();
        if (top is { IsPopup: true })
        {
            return ((Popup)top.Source).TapOutside() ? null : "the popup stays until it is answered";
        }
        if (top != null)
        {
            return $"the {top.Kind} waits for an answer";
        }
        return ((IWindow)phone.Window).BackButtonClicked() ? null : "there is nothing to go back to (the phone would leave the app)";
    }, answering: true);

    private string Answer(List<string> words)
    {
        if (words.Count == 0)
        {
            return "answer with which button? answer BUTTON [TEXT]";
        }
        return OnScreen(screen =>
        {
            var top = screen.Dialogs.LastOrDefault();
            if (top == null)
            {
                return "there is no dialog or popup to answer";
            }
            for (var take = words.Count; take >= 1; take--)
            {
                var name = string.Join(" ", words.Take(take));
                var text = take < words.Count ? string.Join(" ", words.Skip(take)) : null;
                if (top.IsPopup)
                {
                    var button = screen.Things.FirstOrDefault(x => x.Kind == "button" && x.Matches(name));
                    if (button != null)
                    {
                        if (text != null)
                        {
                            var field = screen.Things.FirstOrDefault(x => x.Element is InputView);
                            if (field == null)
                            {
                                return "the popup has no field for that text";
                            }
                            ((InputView)field.Element).Text = text;
                        }
                        Touch(button);
                        return null;
                    }
                }
                else
                {
                    var button = top.Buttons.FirstOrDefault(x => Shown.Same(x, name));
                    if (button != null)
                    {
                        if (text != null && top.Kind != "prompt" && top.Kind != "date")
                        {
                            return $"the {top.Kind} takes no text";
                        }
                        top.Answer(button, text);
                        return null;
                    }
                }
            }
            var buttons = top.IsPopup ? screen.Things.Where(x => x.Kind == "button").Select(x => x.Text) : top.Buttons;
            return $"the {top.Kind} has no button '{words[0]}…'; it has: {string.Join(", ", buttons)}";
        }, answering: true);
    }

    private string Gps(List<string> words)
    {
        if (words.Count != 2
            || !double.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
            || !double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude)
            || Math.Abs(latitude) > 90 || Math.Abs(longitude) > 180)
        {
            return "gps LAT LON, e.g. gps 51.65 3.72";
        }
        phone.Handset.SetLocation(latitude, longitude);
        return null;
    }

    private string Photo(List<string> words)
    {
        var file = string.Join(" ", words);
        if (!File.Exists(file))
        {
            return $"no file '{file}'";
        }
        phone.Handset.NextPick = Path.GetFullPath(file);
        return null;
    }

    private string Wait(List<string> words)
    {
        if (words.Count != 1 || !int.TryParse(words[0], out var ms) || ms < 0)
        {
            return "wait MS, e.g. wait 1000";
        }
        // Only the thread reading the commands sleeps; the app's own timers and tasks keep running
        // meanwhile.
        Thread.Sleep(ms);
        return null;
    }

    private string Leave()
    {
        phone.Quit();
        Quit = true;
        return null;
    }

    /// <summary>
    /// Reads the screen and acts on it in one go on the UI thread; the action answers with an
    /// error or null.
    /// </summary>
    private string OnScreen(Func<Screen, string> act, bool answering = false) => phone.OnUi(() =>
    {
        var screen = Screen.Read(phone);
        // A dialog covers the screen until it is answered; a popup's own controls can be touched.
        var top = screen.Dialogs.LastOrDefault();
        if (!answering && top is { IsPopup: false })
        {
            return $"the {top.Kind} waits for an answer: {string.Join(", ", top.Buttons)}";
        }
        return act(screen);
    });

    /// <summary>
    /// Words split at spaces; "double quotes" keep spaces in one word, and "" is an empty word.
    /// </summary>
    public static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        var quoted = false;
        var any = false;
        foreach (var c in line ?? string.Empty)
        {
            if (c == '"')
            {
                quoted = !quoted;
                any = true;
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (any)
                {
                    words.Add(word.ToString());
                }
                word.Clear();
                any = false;
            }
            else
            {
                word.Append(c);
                any = true;
            }
        }
        if (any)
        {
            words.Add(word.ToString());
        }
        return words;
    }
}
