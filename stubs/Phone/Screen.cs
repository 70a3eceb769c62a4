// Stand-in for the phone's screen: what the app shows, read from its pages as text. The top page
// (a modal above the window's page, a tab's navigation stack), its tab bar and toolbar, then every
// visible label, button, entry, editor, switch, picker and list item in order, and above them the
// open dialogs and popups. List items are made from the list's ItemTemplate and ItemsSource, as a
// screen would draw them. Read on the UI thread.
using System.Collections;
using System.Reflection;
using System.Text;
using Microsoft.Maui.Controls;

namespace LanreVik.Phone;

/// <summary>
/// One thing on the screen: what it is, its text, what it shows besides, and what a touch reaches.
/// </summary>
public sealed class Shown
{
    public string Kind { get; init; }
    public string Text { get; init; }
    public string Detail { get; init; }
    /// <summary>AutomationId and x:Name, which find it too.</summary>
    public IReadOnlyList<string> Names { get; init; } = Array.Empty<string>();
    public Element Element { get; init; }
    /// <summary>The element with the tap gesture a touch on it reaches, if any.</summary>
    public View Tappable { get; init; }
    /// <summary>For a list item: its list and the item it was made from.</summary>
    public Element List { get; init; }
    public object Item { get; init; }
    /// <summary>For a list item: what its template made (a cell or a view).</summary>
    public object Content { get; init; }
    public int Depth { get; init; }

    public bool Matches(string target) =>
        Same(Text, target) || Names.Any(x => Same(x, target));

    public static bool Same(string a, string b) =>
        !string.IsNullOrWhiteSpace(a) && string.Equals(a.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

    public override string ToString()
    {
        var text = new StringBuilder(new string(' ', Depth * 2)).Append(Kind);
        if (Tappable != null && Kind is "label" or "image")
        {
            text.Append(" (tap)");
        }
        if (Text != null)
        {
            // A text over several lines is shown on one, its lines parted by " / ".
            text.Append(": ").Append(string.Join(" / ", Text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)));
        }
        if (Detail != null)
        {
            text.Append(Text != null ? " " : ": ").Append(Detail);
        }
        return text.ToString();
    }
}

public sealed class Screen
{
    private static Dictionary<string, string> iconNames;

    private Screen()
    {
    }

    /// <summary>The page on top, whose controls are shown.</summary>
    public Page Page { get; private set; }
    /// <summary>The tabbed page the top page is a tab of, if any.</summary>
    public TabbedPage Tabs { get; private set; }
    /// <summary>The navigation page the top page was pushed on, if any.</summary>
    public NavigationPage Navigation { get; private set; }
    /// <summary>The popup on top, when one is open: its controls are what can be touched.</summary>
    public Dialog Popup { get; private set; }
    public IReadOnlyList<Dialog> Dialogs { get; private set; }
    /// <summary>Whether the top page is a modal, shown above the window's page.</summary>
    public bool IsModal { get; private set; }
    public List<Shown> Things { get; } = new();

    public static Screen Read(PhoneApp phone)
    {
        var screen = new Screen { Dialogs = phone.Dialogs };
        var window = phone.Window;
        Page page = window?.Page;
        if (page == null)
        {
            return screen;
        }

        // A modal is above everything else.
        var modal = page.Navigation.ModalStack.LastOrDefault();
        if (modal != null)
        {
            page = modal;
            screen.IsModal = true;
        }
        while (true)
        {
            if (page is TabbedPage tabs)
            {
                screen.Tabs = tabs;
                page = tabs.CurrentPage;
            }
            else if (page is NavigationPage navigation)
            {
                screen.Navigation = navigation;
                page = navigation.CurrentPage;
            }
            else if (page is FlyoutPage flyout)
            {
                page = flyout.Detail;
            }
            else
            {
                break;
            }
        }
        screen.Page = page;

        screen.Popup = screen.Dialogs.LastOrDefault() is { IsPopup: true } popup ? popup : null;
        if (screen.Popup != null)
        {
            screen.Walk((Element)screen.Popup.Source, 0, null);
        }
        else
        {
            foreach (var item in page.ToolbarItems)
            {
                screen.Things.Add(new Shown { Kind = "toolbar", Text = item.Text, Names = NamesOf(item), Element = item });
            }
            screen.Walk(page, 0, null);
        }
        return screen;
    }

    /// <summary>
    /// The name a tab goes by: its title, else its icon's file name, else its place.
    /// </summary>
    public static string TabName(Page tab, int index)
    {
        if (!string.IsNullOrWhiteSpace(tab.Title))
        {
            return tab.Title;
        }
        return SourceName(tab.IconImageSource) ?? $"tab {index + 1}";
    }

    public string Print()
    {
        var text = new StringBuilder();
        if (Page == null)
        {
            return "(no page)";
        }
        text.Append("== ").Append(Page.GetType().Name);
        if (!string.IsNullOrWhiteSpace(Page.Title))
        {
            text.Append(": ").Append(Page.Title);
        }
        if (IsModal)
        {
            text.Append(" (modal)");
        }
        if (Navigation != null && Navigation.Navigation.NavigationStack.Count > 1)
        {
            text.Append(" (back: ").Append(Navigation.Navigation.NavigationStack[^2].GetType().Name).Append(')');
        }
        text.AppendLine(" ==");
        if (Tabs != null)
        {
            var children = Tabs.Children.ToList();
            text.Append("tabs:");
            for (var i = 0; i < children.Count; i++)
            {
                var name = TabName(children[i], i);
                text.Append(' ').Append(children[i] == Tabs.CurrentPage ? $"[{name}]" : name);
            }
            text.AppendLine();
        }
        if (Popup != null)
        {
            text.AppendLine($"popup {Popup.Title}:");
        }
        foreach (var thing in Things)
        {
            text.AppendLine(thing.ToString());
        }
        foreach (var dialog in Dialogs.Where(x => !x.IsPopup))
        {
            text.Append("dialog ").Append(dialog.Kind);
            if (!string.IsNullOrEmpty(dialog.Title))
            {
                text.Append(" \"").Append(dialog.Title).Append('"');
            }
            if (!string.IsNullOrEmpty(dialog.Message))
            {
                text.Append(": ").Append(dialog.Message);
            }
            if (dialog.Kind == "prompt")
            {
                text.Append(" [").Append(string.IsNullOrEmpty(dialog.Placeholder) ? "" : dialog.Placeholder + " ").Append("___]");
            }
            text.AppendLine(" " + string.Join(" ", dialog.Buttons.Select(x => $"<{x}>")));
        }
        return text.ToString().TrimEnd();
    }

    private void Walk(Element element, int depth, View tappable)
    {
        if (element is VisualElement visual && !visual.IsVisible)
        {
            return;
        }
        if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
        {
            tappable = view;
        }

        switch (element)
        {
            case Label label:
                var text = label.FormattedText != null
                    ? string.Concat(label.FormattedText.Spans.Select(x => x.Text))
                    : label.Text;
                if (!string.IsNullOrWhiteSpace(text))
                {
                    Add("label", text, null, label, tappable, depth);
                }
                return;
            case Button button:
                Add("button", button.Text ?? SourceName(button.ImageSource), button.IsEnabled ? null : "(disabled)", button, null, depth);
                return;
            case ImageButton imageButton:
                Add("button", SourceName(imageButton.Source) ?? "(icon)", imageButton.IsEnabled ? null : "(disabled)", imageButton, null, depth);
                return;
            case Entry entry:
                Add("entry", Placeholder(entry.Placeholder), Value(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text), entry, null, depth);
                return;
            case Editor editor:
                Add("editor", Placeholder(editor.Placeholder), Value(editor.Text), editor, null, depth);
                return;
            case SearchBar search:
                Add("search", Placeholder(search.Placeholder), Value(search.Text), search, null, depth);
                return;
            case Switch toggle:
                Add("switch", null, toggle.IsToggled ? "on" : "off", toggle, null, depth);
                return;
            case CheckBox check:
                Add("checkbox", null, check.IsChecked ? "checked" : "not checked", check, null, depth);
                return;
            case Picker picker:
                Add("picker", Placeholder(picker.Title), Value(picker.SelectedItem == null ? null : picker.ItemDisplayBinding == null ? picker.SelectedItem.ToString() : picker.Items[picker.SelectedIndex]), picker, null, depth);
                return;
            case DatePicker date:
                Add("date", null, date.Date?.ToString(date.Format ?? "d") ?? "(none)", date, null, depth);
                return;
            case TimePicker time:
                Add("time", null, time.Time?.ToString() ?? "(none)", time, null, depth);
                return;
            case Slider slider:
                Add("slider", null, slider.Value.ToString(), slider, null, depth);
                return;
            case Stepper stepper:
                Add("stepper", null, stepper.Value.ToString(), stepper, null, depth);
                return;
            case ActivityIndicator indicator:
                if (indicator.IsRunning)
                {
                    Add("busy", null, null, indicator, null, depth);
                }
                return;
            case Image image:
                if (tappable == image || (tappable != null && !HasText(tappable)))
                {
                    Add("image", SourceName(image.Source) ?? "(image)", null, image, tappable, depth);
                }
                return;
            case ItemsView items:
                WalkItems(items, items.ItemsSource, items.ItemTemplate, depth);
                return;
            case ListView list:
                WalkItems(list, list.ItemsSource, list.ItemTemplate, depth);
                return;
        }

        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        {
            Walk(child, depth, tappable);
        }
    }

    private static bool HasText(Element element) =>
        ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>()
            .Any(x => x is Label { Text.Length: > 0 } || x is Button || HasText(x));

    private void WalkItems(Element list, IEnumerable source, DataTemplate template, int depth)
    {
        var items = source?.Cast<object>().ToList() ?? new List<object>();
        if (items.Count == 0)
        {
            if (list is ItemsView { EmptyView: { } empty })
            {
                if (empty is Element emptyView)
                {
                    var view = (list as ItemsView).EmptyViewTemplate == null ? emptyView : null;
                    if (view != null)
                    {
                        view.Parent ??= list;
                        Walk(view, depth, null);
                    }
                }
                else
                {
                    Add("label", empty.ToString(), null, list, null, depth);
                }
            }
            return;
        }
        foreach (var item in items)
        {
            var content = ItemView(list, template, item, out var made);
            var texts = new Screen();
            if (content != null)
            {
                texts.Walk(content, 0, null);
            }
            var shownText = content == null
                ? item?.ToString()
                : string.Join(" | ", texts.Things.Where(x => x.Text != null).Select(x => x.Text));
            Things.Add(new Shown
            {
                Kind = "item",
                Text = shownText,
                Element = content,
                List = list,
                Item = item,
                Content = made,
                Depth = depth,
                Names = texts.Things.Where(x => x.Text != null).Select(x => x.Text).ToList(),
            });
        }
    }

    /// <summary>
    /// The view a list draws for the item: its template (chosen by a selector, if that is what it
    /// is) made with the item as binding context, inside the list.
    /// </summary>
    public static Element ItemView(Element list, DataTemplate template, object item, out object content)
    {
        content = null;
        if (template is DataTemplateSelector selector)
        {
            template = selector.SelectTemplate(item, list);
        }
        if (template == null)
        {
            return null;
        }
        content = template.CreateContent();
        Element view = content switch
        {
            ViewCell cell => cell.View,
            TextCell cell => new Label { Text = cell.Text },
            View plain => plain,
            _ => null,
        };
        if (content is Cell owner)
        {
            owner.BindingContext = item;
            owner.Parent = list;
            if (content is TextCell textCell)
            {
                ((Label)view).Text = string.Join(" | ", new[] { textCell.Text, textCell.Detail }.Where(x => !string.IsNullOrEmpty(x)));
            }
        }
        else if (view != null)
        {
            view.BindingContext = item;
            view.Parent = list;
        }
        return view;
    }

    private void Add(string kind, string text, string detail, Element element, View tappable, int depth) =>
        Things.Add(new Shown { Kind = kind, Text = text, Detail = detail, Names = NamesOf(element), Element = element, Tappable = tappable, Depth = depth });

    private static string Placeholder(string placeholder) => string.IsNullOrEmpty(placeholder) ? null : $"[{placeholder}]";

    private static string Value(string value) => $"\"{value}\"";

    public static IReadOnlyList<string> NamesOf(Element element) =>
        new[] { element.AutomationId, element.StyleId }.Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();

    /// <summary>
    /// How an image is known on screen: a file by its name, an icon font glyph by the icon's name.
    /// </summary>
    public static string SourceName(ImageSource source) => source switch
    {
        FileImageSource file when !string.IsNullOrEmpty(file.File) => Path.GetFileNameWithoutExtension(file.File),
        UriImageSource uri when uri.Uri != null => uri.Uri.ToString(),
        FontImageSource font when !string.IsNullOrEmpty(font.Glyph) => "icon " + IconName(font.Glyph),
        StreamImageSource => "(photo)",
        _ => null,
    };

    // The app's own list of the Material icons names the glyphs its icon fonts draw.
    private static string IconName(string glyph)
    {
        iconNames ??= typeof(App).Assembly.GetType("LanreVik.FontIcons.MaterialFontRoundedIcons")?
            .GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(x => x.IsLiteral && x.FieldType == typeof(string))
            .GroupBy(x => (string)x.GetRawConstantValue())
            .ToDictionary(x => x.Key, x => x.First().Name.TrimStart('_'))
            ?? new Dictionary<string, string>();
        return iconNames.TryGetValue(glyph.Trim(), out var name) ? name : string.Join("", glyph.Select(x => $"U+{(int)x:X4}"));
    }
}
