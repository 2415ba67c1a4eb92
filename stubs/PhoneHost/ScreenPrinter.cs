// Stand-in for the phone's screen: prints the visible page and popups as text, numbering what can be touched.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Microsoft.Maui.Controls.Internals;

namespace PhoneHost;

/// <summary>Something on the screen that a number stands for.</summary>
public sealed record Target(string Kind, Element? Element, object? Item = null, int Index = 0);

/// <summary>
/// Walks the visible page's tree as the platform would draw it (invisible subtrees left out) and
/// writes one line per text, field, button and list item. Item templates are realized here, with
/// the item as binding context, as a list's platform view would; each list shows a page of items.
/// </summary>
public sealed partial class ScreenPrinter(IPopupSource popups)
{
    /// <summary>
    /// A list first shows this fixed number of items, where a platform list shows as many as fit
    /// its height.
    /// </summary>
    public const int ItemsPerScroll = 10;

    private static readonly object HeaderKey = new(), FooterKey = new(), EmptyKey = new();

    private readonly ConditionalWeakTable<Element, Dictionary<object, Element>> _realized = new();
    private readonly ConditionalWeakTable<Element, StrongBox<int>> _shown = new();
    private List<Target> _targets = [];
    private StringBuilder _text = new();

    public IPopupSource Popups => popups;

    /// <summary>What each number of the last screen stands for (number N is Targets[N - 1]).</summary>
    public IReadOnlyList<Target> Targets { get; private set; } = [];

    /// <summary>How many items a list shows; "scroll" shows more.</summary>
    public StrongBox<int> Shown(Element list) => _shown.GetValue(list, _ => new StrongBox<int>(ItemsPerScroll));

    public string Render(Phone phone)
    {
        _targets = [];
        _text = new StringBuilder();
        if (phone.Window is not { } window)
        {
            Line(0, "(the app is starting)");
        }
        else if (phone.Asleep)
        {
            Line(0, "(the app is in the background: type resume)");
        }
        else if (PhoneDialogs.Open.LastOrDefault() is { } dialog)
        {
            Line(0, $"-- under the dialog: {Title(popups.Stack.LastOrDefault() ?? VisiblePage(window))} --");
            Dialog(dialog);
        }
        else if (popups.Stack is { Count: > 0 } stack)
        {
            Line(0, $"-- under the popup: {Title(VisiblePage(window))} --");
            Page(stack[^1], "popup: ");
        }
        else if ((window.Navigation.ModalStack.LastOrDefault() ?? window.Page) is { } page)
        {
            PageChain(page);
        }
        else
        {
            Line(0, "(the window has no page)");
        }

        Targets = _targets;
        return _text.ToString();
    }

    /// <summary>The page the user sees inside shells, navigation, tabbed and flyout pages.</summary>
    public static Page? VisiblePage(Window window) => Leaf(window.Navigation.ModalStack.LastOrDefault() ?? window.Page);

    private static Page? Leaf(Page? page) => page switch
    {
        Shell shell => shell.CurrentPage,
        NavigationPage navigation => Leaf(navigation.CurrentPage),
        TabbedPage tabbed => Leaf(tabbed.CurrentPage),
        FlyoutPage flyout => flyout.IsPresented ? flyout.Flyout : Leaf(flyout.Detail),
        _ => page
    };

    private static string Title(Page? page) => string.IsNullOrEmpty(page?.Title) ? page?.GetType().Name ?? "(no page)" : page.Title;

    private int Add(Target target)
    {
        _targets.Add(target);
        return _targets.Count;
    }

    private void Line(int indent, string text) => _text.Append(' ', indent * 2).Append(text).Append('\n');

    /// <summary>A system dialog: its texts, then its buttons, each answering the dialog.</summary>
    private void Dialog(object dialog)
    {
        string Button(string text, object? answer) => $"[{Add(new Target("dialog", null, (dialog, answer)))}] ({text})";

        switch (dialog)
        {
            case AlertArguments alert:
                Line(0, $"== alert: {alert.Title} ==");
                Line(0, alert.Message ?? "");
                Line(0, string.Join("  ", new[] { alert.Accept is null ? null : Button(alert.Accept, true), Button(alert.Cancel, false) }.OfType<string>()));
                break;
            case ActionSheetArguments sheet:
                Line(0, $"== choose: {sheet.Title} ==");
                foreach (var button in sheet.Buttons ?? [])
                {
                    Line(0, Button(button, button));
                }

                if (sheet.Destruction is not null)
                {
                    Line(0, Button(sheet.Destruction, sheet.Destruction));
                }

                if (sheet.Cancel is not null)
                {
                    Line(0, Button(sheet.Cancel, sheet.Cancel));
                }

                break;
            case PromptArguments prompt:
                Line(0, $"== {prompt.Title} ==");
                Line(0, prompt.Message ?? "");
                Line(0, $"[{Add(new Target("prompt", null, prompt))}] Entry \"{prompt.Placeholder}\": {PhoneDialogs.PromptText.GetValueOrDefault(prompt)}");
                Line(0, $"{Button(prompt.Accept, prompt)}  {Button(prompt.Cancel, null)}");
                break;
            case PhoneTimePickerDialog timePicker:
                Line(0, "== choose a time ==");
                Content(timePicker.Day, 0);
                Content(timePicker.Time, 0);
                Line(0, $"{Button("Done", true)}  {Button("Cancel", false)}");
                break;
        }
    }

    private void PageChain(Page page)
    {
        switch (page)
        {
            case Shell shell:
                ShellTabs(shell);
                if (shell.CurrentPage is { } current)
                {
                    Page(current);
                }
                else
                {
                    Line(0, "(the shell shows no page yet)");
                }

                // The app's tab bar renderer draws the shell's notification toaster over the page while it shows.
                if (shell.GetType().GetProperty("NotificationToasterView")?.GetValue(shell) is View { IsVisible: true } toaster)
                {
                    Line(0, "-- notification --");
                    Walk(toaster, 0);
                }

                break;
            case NavigationPage navigation:
                PageChain(navigation.CurrentPage);
                break;
            case TabbedPage tabbed:
                Line(0, "tabs: " + string.Join("  ", tabbed.Children.Select(child =>
                    $"[{Add(new Target("page-tab", child))}] {Title(child)}{(child == tabbed.CurrentPage ? "*" : "")}")));
                PageChain(tabbed.CurrentPage);
                break;
            case FlyoutPage flyout:
                Line(0, $"[{Add(new Target("menu", flyout))}] (menu)");
                if (flyout.IsPresented)
                {
                    Page(flyout.Flyout);
                }
                else
                {
                    PageChain(flyout.Detail);
                }

                break;
            default:
                Page(page);
                break;
        }
    }

    private void ShellTabs(Shell shell)
    {
        if (shell.CurrentItem is not { } item)
        {
            return;
        }

        // The shell's visible sections, and the action tabs (a section with no page, only a command)
        // that the app's tab bar draws beside them.
        var sections = item.Items.Where(section => section.IsVisible && (((IShellSectionController)section).GetItems().Count > 0 || CommandOf(section) is not null)).ToList();
        if (sections.Count > 1 && Shell.GetTabBarIsVisible(shell.CurrentPage ?? shell))
        {
            Line(0, "tabs: " + string.Join("  ", sections.Select(section =>
                $"[{Add(new Target("tab", section))}] {section.Title}{(section == item.CurrentItem ? "*" : "")}")));
        }

        if (item.CurrentItem is { } currentSection && ((IShellSectionController)currentSection).GetItems() is { Count: > 1 } contents)
        {
            Line(0, "top tabs: " + string.Join("  ", contents.Select(content =>
                $"[{Add(new Target("top-tab", content))}] {content.Title}{(content == currentSection.CurrentItem ? "*" : "")}")));
        }
    }

    private void Page(Page page, string prefix = "")
    {
        Line(0, $"== {prefix}{Title(page)} ==");
        foreach (var toolbarItem in page.ToolbarItems)
        {
            Line(0, $"[{Add(new Target("toolbar", toolbarItem))}] ({toolbarItem.Text})");
        }

        Children(page, 0);
    }

    private void Children(Element element, int indent)
    {
        var children = ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>();
        if (element is Grid)
        {
            children = children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn);
        }

        foreach (var child in children.ToList())
        {
            Walk(child, indent);
        }
    }

    private void Walk(Element element, int indent)
    {
        // What the user cannot see: hidden, or fully transparent (faded out, or not yet faded in);
        // a transparent field still takes touches (a date field under its placeholder).
        if (element is VisualElement { IsVisible: false } or VisualElement { Opacity: <= 0 } and not (InputView or Picker or DatePicker))
        {
            return;
        }

        // Syncfusion's switch draws its own track and thumb: shown as a switch with its state.
        if (element is Syncfusion.Maui.Buttons.SfSwitch sfSwitch && Taps(sfSwitch).Count > 0 && TakesTouch(sfSwitch))
        {
            Line(indent, $"[{Add(new Target("switch", sfSwitch))}] Switch {(sfSwitch.IsOn == true ? "on" : "off")}{Disabled(sfSwitch)}");
        }
        else if (element is View view and not (Button or ImageButton or InputView or SearchBar) && Taps(view).Count > 0 && TakesTouch(view))
        {
            var number = Add(new Target("tap", view));
            Block(indent, $"[{number}] >", () => Content(view, indent + 1), view, Disabled(view));
        }
        else if (element is View commandView and not (Button or ImageButton) && CommandOf(commandView) is not null && !HasOwnTouch(commandView) && TakesTouch(commandView))
        {
            var number = Add(new Target("command", commandView));
            Block(indent, $"[{number}] >", () => Content(commandView, indent + 1), commandView, Disabled(commandView));
        }
        else
        {
            Content(element, indent);
        }
    }

    private void Content(Element element, int indent)
    {
        switch (element)
        {
            case Label label:
                if (LabelText(label) is { Length: > 0 } text)
                {
                    Line(indent, text);
                }

                break;
            case Button button when !TakesTouch(button):
                Line(indent, $"({button.Text})");
                break;
            case Button button:
                Line(indent, $"[{Add(new Target("button", button))}] ({(string.IsNullOrEmpty(button.Text) ? Describe(button) : button.Text)}){Disabled(button)}");
                break;
            case ImageButton imageButton:
                Line(indent, $"[{Add(new Target("button", imageButton))}] ({Describe(imageButton)}){Disabled(imageButton)}");
                break;
            case SearchBar searchBar:
                Line(indent, $"[{Add(new Target("input", searchBar))}] Search \"{searchBar.Placeholder}\": {searchBar.Text}");
                break;
            case Entry entry:
                Line(indent, $"[{Add(new Target("input", entry))}] Entry \"{entry.Placeholder}\": {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}{Disabled(entry)}");
                break;
            case InputView input:
                Line(indent, $"[{Add(new Target("input", input))}] {input.GetType().Name} \"{input.Placeholder}\": {input.Text}{Disabled(input)}");
                break;
            case Switch toggle:
                Line(indent, $"[{Add(new Target("switch", toggle))}] Switch {(toggle.IsToggled ? "on" : "off")}{Disabled(toggle)}");
                break;
            case CheckBox checkBox:
                Line(indent, $"[{Add(new Target("switch", checkBox))}] [{(checkBox.IsChecked ? "x" : " ")}]{Disabled(checkBox)}");
                break;
            case RadioButton radio:
                var radioNumber = Add(new Target("switch", radio));
                Block(indent, $"[{radioNumber}] ({(radio.IsChecked ? "o" : " ")})", () =>
                {
                    if (radio.Content is string or null)
                    {
                        Line(indent + 1, radio.Content as string ?? "");
                    }
                    else
                    {
                        Children(radio, indent + 1);
                    }
                }, radio);
                break;
            case Picker picker:
                var options = picker.Items.Count > 0 ? picker.Items.ToList() : (picker.ItemsSource?.Cast<object>() ?? []).Select(PickerText(picker)).ToList();
                Line(indent, $"[{Add(new Target("picker", picker))}] Picker \"{picker.Title}\": {(picker.SelectedIndex >= 0 && picker.SelectedIndex < options.Count ? options[picker.SelectedIndex] : "")}  (choices: {string.Join(" | ", options)})");
                break;
            case DatePicker datePicker:
                Line(indent, $"[{Add(new Target("picker", datePicker))}] Date: {(datePicker.Opacity > 0 ? $"{datePicker.Date:d}" : "")}{Disabled(datePicker)}");
                break;
            case TimePicker timePicker:
                // A time picker gets no number here, so it cannot be tapped, unlike the MAUI
                // control, which opens the platform's time chooser on a tap.
                Line(indent, $"Time: {timePicker.Time}");
                break;
            case ActivityIndicator { IsRunning: true }:
                Line(indent, "(busy)");
                break;
            case WebView webView:
                // Only a URL source is named, and the page itself never shows; an HTML source
                // prints an empty name, where the platform draws its content.
                Line(indent, $"(web page {(webView.Source as UrlWebViewSource)?.Url})");
                break;
            case RefreshView refresh:
                if (refresh.Command is not null && refresh.IsEnabled)
                {
                    Line(indent, $"[{Add(new Target("refresh", refresh))}] (pull to refresh){(refresh.IsRefreshing ? " refreshing" : "")}");
                }

                Children(refresh, indent);
                break;
            case ItemsView items:
                Items(items, indent);
                break;
            case ListView list:
                Rows(list, indent);
                break;
            default:
                Children(element, indent);
                break;
        }
    }

    /// <summary>
    /// Writes a head line and what body writes under it; a body of one line joins the head. The
    /// suffix ends the line of the head (" (disabled)" for a view that takes no touch).
    /// </summary>
    private void Block(int indent, string head, Action body, Element? element, string suffix = "")
    {
        var outer = _text;
        _text = new StringBuilder();
        body();
        var inner = _text.ToString();
        _text = outer;
        var lines = inner.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        if (lines.Length == 0)
        {
            Line(indent, $"{head} {(element is null ? "" : Describe(element))}".TrimEnd() + suffix);
        }
        else if (lines.Length == 1)
        {
            Line(indent, $"{head} {lines[0].Trim()}{suffix}");
        }
        else
        {
            Line(indent, head + suffix);
            _text.Append(inner);
        }
    }

    private void Items(ItemsView view, int indent)
    {
        if (view is StructuredItemsView structured)
        {
            HeaderOrFooter(view, HeaderKey, structured.Header, structured.HeaderTemplate, indent);
        }

        var entries = new List<(object Item, bool IsGroup)>();
        foreach (var item in view.ItemsSource?.Cast<object>() ?? [])
        {
            entries.Add((item, view is GroupableItemsView { IsGrouped: true }));
            if (view is GroupableItemsView { IsGrouped: true } && item is IEnumerable group)
            {
                entries.AddRange(group.Cast<object>().Select(child => (child, false)));
            }
        }

        if (entries.Count == 0)
        {
            HeaderOrFooter(view, EmptyKey, view.EmptyView, view.EmptyViewTemplate, indent);
        }

        var shown = Shown(view).Value;
        foreach (var (item, isGroup) in entries.Take(shown))
        {
            if (isGroup)
            {
                var groupable = (GroupableItemsView)view;
                Block(indent, "##", () => Walk(Realize(view, item, groupable.GroupHeaderTemplate, item), indent + 1), null);
                continue;
            }

            var itemView = Realize(view, item, view.ItemTemplate, item);
            if (view is SelectableItemsView { SelectionMode: not SelectionMode.None } selectable)
            {
                var selected = selectable.SelectionMode == SelectionMode.Single
                    ? Equals(selectable.SelectedItem, item)
                    : selectable.SelectedItems?.Contains(item) == true;
                var number = Add(new Target("item", view, item));
                Block(indent, $"[{number}] {(selected ? "(selected)" : "-")}", () => Walk(itemView, indent + 1), null);
            }
            else
            {
                Block(indent, "-", () => Walk(itemView, indent + 1), null);
            }
        }

        Forget(view, entries.Select(e => e.Item));
        if (entries.Count > shown)
        {
            Line(indent, $"[{Add(new Target("list", view))}] ... {entries.Count - shown} more (scroll)");
        }
        else if (view.RemainingItemsThreshold >= 0)
        {
            Line(indent, $"[{Add(new Target("list", view))}] (end of list: scroll to load more)");
        }

        if (view is StructuredItemsView structuredFooter)
        {
            HeaderOrFooter(view, FooterKey, structuredFooter.Footer, structuredFooter.FooterTemplate, indent);
        }
    }

    private void HeaderOrFooter(Element owner, object key, object? content, DataTemplate? template, int indent)
    {
        if (content is null && template is null)
        {
            return;
        }

        if (content is View headerView)
        {
            if (headerView.Parent is null)
            {
                owner.AddLogicalChild(headerView);
            }

            Walk(headerView, indent);
        }
        else if (template is not null)
        {
            Walk(Realize(owner, key, template, content), indent);
        }
        else
        {
            Line(indent, content?.ToString() ?? "");
        }
    }

    private void Rows(ListView list, int indent)
    {
        // Grouping is not expanded here. With IsGroupingEnabled, each group is one row built from
        // ItemTemplate. The list's header, footer and group headers are not printed either, unlike
        // the MAUI ListView.
        var items = list.ItemsSource?.Cast<object>().ToList() ?? [];
        var shown = Shown(list).Value;
        for (var index = 0; index < Math.Min(shown, items.Count); index++)
        {
            var cell = Realize(list, items[index], list.ItemTemplate, items[index]);
            var number = Add(new Target("row", list, cell, index));
            Block(indent, $"[{number}] {(Equals(list.SelectedItem, items[index]) ? "(selected)" : "-")}", () =>
            {
                // A SwitchCell or EntryCell matches no case and prints only the row's number and
                // mark, where the platform draws its text and control.
                switch (cell)
                {
                    case ViewCell viewCell when viewCell.View is { } cellView:
                        Walk(cellView, indent + 1);
                        break;
                    case TextCell textCell:
                        Line(indent + 1, textCell.Text);
                        if (!string.IsNullOrEmpty(textCell.Detail))
                        {
                            Line(indent + 1, textCell.Detail);
                        }

                        break;
                    case View cellView:
                        Walk(cellView, indent + 1);
                        break;
                }
            }, null);
        }

        Forget(list, items);
        if (items.Count > shown)
        {
            Line(indent, $"[{Add(new Target("list", list))}] ... {items.Count - shown} more (scroll)");
        }
    }

    /// <summary>
    /// The item's view from its template (a DataTemplateSelector chooses per item), with the item
    /// as binding context and the list as parent; kept while the item is in the list.
    /// </summary>
    private Element Realize(Element owner, object key, DataTemplate? template, object? context)
    {
        var cache = _realized.GetOrCreateValue(owner);
        if (cache.TryGetValue(key, out var realized))
        {
            return realized;
        }

        if (template is DataTemplateSelector selector)
        {
            template = selector.SelectTemplate(context, owner);
        }

        realized = template?.CreateContent() as Element ?? new Label { Text = context?.ToString() };
        realized.BindingContext = context;
        owner.AddLogicalChild(realized);
        cache[key] = realized;
        return realized;
    }

    /// <summary>Drops the realized views of items that left the list.</summary>
    private void Forget(Element owner, IEnumerable<object> items)
    {
        if (!_realized.TryGetValue(owner, out var cache))
        {
            return;
        }

        var current = new HashSet<object>(items);
        foreach (var gone in cache.Keys.Where(k => k != HeaderKey && k != FooterKey && k != EmptyKey && !current.Contains(k)).ToList())
        {
            owner.RemoveLogicalChild(cache[gone]);
            cache.Remove(gone);
        }
    }

    public static IReadOnlyList<TapGestureRecognizer> Taps(View view) =>
        view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();

    /// <summary>A custom control's own Command (a bindable "Command" property set to a command).</summary>
    public static ICommand? CommandOf(Element element) =>
        element.GetType().GetProperty("Command")?.GetValue(element) as ICommand;

    /// <summary>
    /// Whether a touch reaches the element: not when it or an ancestor that cascades it is input transparent
    /// (the touch goes to what lies under it, as on the phone).
    /// </summary>
    private static bool TakesTouch(VisualElement element)
    {
        if (element.InputTransparent)
        {
            return false;
        }

        for (var parent = element.Parent; parent is not null; parent = parent.Parent)
        {
            if (parent is VisualElement { InputTransparent: true } and not (Layout { CascadeInputTransparent: false } or Microsoft.Maui.Controls.Compatibility.Layout { CascadeInputTransparent: false }))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>Whether the control's inside has its own buttons or tap recognizers.</summary>
    private static bool HasOwnTouch(Element element) =>
        ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().Any(child =>
            child is Button or ImageButton || (child is View view && Taps(view).Count > 0) || HasOwnTouch(child));

    private static string LabelText(Label label)
    {
        var text = label.FormattedText is { } formatted ? string.Concat(formatted.Spans.Select(s => s.Text)) : label.Text ?? "";
        if (label.TextType == TextType.Html)
        {
            // Tags are stripped with no replacement, so a <br> between two words joins them and
            // all formatting is lost, where the platform label renders the HTML.
            text = HtmlTag().Replace(text, "");
        }

        return text.Replace("\r", "").Replace("\n", " / ").Trim();
    }

    private static Func<object, string> PickerText(Picker picker) => item =>
    {
        if (picker.ItemDisplayBinding is Binding { Path: { Length: > 0 } path })
        {
            return item.GetType().GetProperty(path)?.GetValue(item)?.ToString() ?? "";
        }

        return item.ToString() ?? "";
    };

    private static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

    /// <summary>Names an element that shows no text: its description, automation id, image or type.</summary>
    private static string Describe(Element element)
    {
        var description = SemanticProperties.GetDescription(element);
        if (!string.IsNullOrEmpty(description))
        {
            return description;
        }

        if (!string.IsNullOrEmpty(element.AutomationId))
        {
            return element.AutomationId;
        }

        var image = element switch
        {
            Image img => img.Source,
            ImageButton imageButton => imageButton.Source,
            Button button => button.ImageSource,
            _ => ((IVisualTreeElement)element).GetVisualChildren().OfType<Image>().FirstOrDefault(img => img.IsVisible)?.Source
        };
        return image switch
        {
            FileImageSource file => $"image {file.File}",
            UriImageSource uri => $"image {uri.Uri}",
            not null => "image",
            _ => element.GetType().Name
        };
    }

    [GeneratedRegex("<[^>]+>")]
    private static partial Regex HtmlTag();
}
