// Stand-in for the phone's touch screen and system events: lines on standard input become taps, typing and intents.
using System.Collections;
using System.Reflection;
using Microsoft.Maui.Controls.Internals;

namespace PhoneHost;

/// <summary>
/// Reads commands from standard input, runs each on the main thread as the phone would, waits for
/// the app to settle and prints the screen again; between commands, prints the screen whenever the
/// app changes it on its own (a page loaded, a timer).
/// </summary>
public sealed class InputLoop(Phone phone, ScreenPrinter printer)
{
    private const int QuietMs = 300;
    private const int MaxWaitMs = 15000;

    public const string Help = """
        commands (N is a number shown on the screen):
          tap N | N             tap a button, tab, list item, switch, anything numbered
          type N some text      type into an entry (replaces its text), choose a picker's choice or a date (yyyy-MM-dd)
          enter N [some text]   type (if text is given) and press the keyboard's Enter/Done key
          scroll N              show more items of list N (loads more at its end)
          tab N                 choose the N-th tab of the tab bar
          back                  the phone's back button (closes a popup, goes back)
          push {json}           deliver a push notification
          link URL              open a deep link in the app
          sleep | resume        send the app to the background / bring it back
          net off | net on      switch the phone's internet off / on
          permission [NAME] granted|denied   answer permission checks (all, or e.g. LocationWhenInUse)
          location LAT LON      move the phone
          show                  print the screen again
          help | quit
        """;

    private readonly object _printGate = new();
    private string _lastScreen = "";

    public void Start()
    {
        new Thread(ReadLines) { IsBackground = true, Name = "PhoneHost input" }.Start();
        new Thread(WatchScreen) { IsBackground = true, Name = "PhoneHost screen" }.Start();
    }

    private PhoneDispatcher Dispatcher => phone.Dispatcher;

    private void ReadLines()
    {
        lock (_printGate)
        {
            Dispatcher.WaitIdle(QuietMs, MaxWaitMs * 2);
            Print(force: true);
        }

        while (Console.ReadLine() is { } line)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }

            if (line is "quit" or "exit")
            {
                break;
            }

            if (line is "help" or "?")
            {
                Console.WriteLine(Help);
                continue;
            }

            lock (_printGate)
            {
                string? message;
                try
                {
                    message = Dispatcher.Run(() => Execute(line), host: false);
                }
                catch (Exception e)
                {
                    message = $"[phone] {line}: {e}";
                }

                if (message is not null)
                {
                    Console.WriteLine(message);
                }

                if (!Dispatcher.WaitIdle(QuietMs, MaxWaitMs))
                {
                    Console.WriteLine("[phone] (the app is still busy)");
                }

                Print(force: true);
            }
        }

        Dispatcher.Stop();
    }

    private void WatchScreen()
    {
        var seen = Dispatcher.LastWork;
        while (true)
        {
            Dispatcher.WaitForWorkAfter(seen);
            Dispatcher.WaitIdle(QuietMs, MaxWaitMs);
            seen = Dispatcher.LastWork;
            lock (_printGate)
            {
                Print(force: false);
            }
        }
    }

    private void Print(bool force)
    {
        string? screen;
        try
        {
            screen = Dispatcher.Run<string?>(() => printer.Render(phone), host: true);
        }
        catch (Exception e)
        {
            screen = $"[phone] the screen could not be printed: {e}\n";
        }

        if (screen is not null && (force || screen != _lastScreen))
        {
            _lastScreen = screen;
            Console.Write("\n" + screen);
            Console.WriteLine("> ");
        }
    }

    /// <summary>
    /// Runs one command (a line as typed, e.g. "tap 3") on the main thread, against the numbers of
    /// the printer's last screen; returns a message to show, if any. Tests drive the phone with it too.
    /// </summary>
    public string? Execute(string line)
    {
        var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        var command = parts[0].ToLowerInvariant();
        var rest = line.Length > parts[0].Length ? line[parts[0].Length..].Trim() : "";
        if (phone.Asleep && (command is "tap" or "type" or "enter" or "scroll" or "tab" or "back" || int.TryParse(command, out _)))
        {
            return "[phone] the app is in the background: type resume";
        }

        switch (command)
        {
            case "show":
                return null;
            case "sleep":
                phone.Sleep();
                return null;
            case "resume":
                phone.Resume();
                return null;
            case "net" when parts.Length == 2 && parts[1] is "on" or "off":
                DeviceServices.Connectivity.SetOnline(parts[1] == "on");
                return $"[phone] internet {parts[1]}";
            case "link" when Uri.TryCreate(rest, UriKind.Absolute, out var uri):
                phone.Resume();
                phone.Application?.SendOnAppLinkRequestReceived(uri);
                return null;
            case "push" when rest.Length > 0:
                System.Text.Json.JsonDocument.Parse(rest).Dispose();
                return phone.DeliverPush(rest) ? null : "[phone] no push notification handler is wired to the phone yet";
            case "permission" when parts.Length >= 2 && Enum.TryParse<PermissionStatus>(parts[^1], true, out var status):
                if (parts.Length == 3)
                {
                    DeviceServices.Permissions[parts[1]] = status;
                }
                else
                {
                    DeviceServices.Permissions.Clear();
                    foreach (var permission in typeof(Permissions).GetNestedTypes().Where(t => !t.IsAbstract))
                    {
                        DeviceServices.Permissions[permission.Name] = status;
                    }
                }

                return $"[phone] permission {(parts.Length == 3 ? parts[1] : "all")}: {status}";
            case "location" when parts.Length == 3 && double.TryParse(parts[1], System.Globalization.CultureInfo.InvariantCulture, out var latitude)
                                 && double.TryParse(parts[2], System.Globalization.CultureInfo.InvariantCulture, out var longitude):
                DeviceServices.Geolocation.MoveTo(latitude, longitude);
                return $"[phone] at {latitude}, {longitude}";
            case "back":
                Back();
                return null;
            case "tab" when int.TryParse(rest, out var tabIndex):
                var tab = printer.Targets.Where(t => t.Kind is "tab" or "page-tab").ElementAtOrDefault(tabIndex - 1);
                return tab is null ? $"[phone] no tab {tabIndex}" : Tap(tab);
            case "tap" or "scroll" or "type" or "enter" when parts.Length >= 2 && int.TryParse(parts[1], out var number):
                return Target(number) is not { } target ? $"[phone] nothing numbered {number} on the screen"
                    : command switch
                    {
                        "tap" => Tap(target),
                        "scroll" => Scroll(target),
                        _ => Type(target, parts.Length == 3 ? parts[2] : null, command == "enter")
                    };
            default:
                if (int.TryParse(line, out var tapped))
                {
                    return Target(tapped) is { } tappedTarget ? Tap(tappedTarget) : $"[phone] nothing numbered {tapped} on the screen";
                }

                return $"[phone] unknown command: {line} (type help)";
        }
    }

    private Target? Target(int number) => number >= 1 && number <= printer.Targets.Count ? printer.Targets[number - 1] : null;

    /// <summary>
    /// The back button: the top popup first (closed unless it handles back itself), else the
    /// window (modal page, navigation, shell); at the app's root the app goes to the background.
    /// </summary>
    private void Back()
    {
        if (PhoneDialogs.Open.LastOrDefault() is { } dialog)
        {
            PhoneDialogs.Answer(dialog, null);
            return;
        }

        if (printer.Popups.Stack.LastOrDefault() is { } popup)
        {
            if (!popup.SendBackButtonPressed())
            {
                _ = printer.Popups.PopAsync();
            }

            return;
        }

        if (phone.Window is IWindow window && !window.BackButtonClicked())
        {
            Console.WriteLine("[phone] back at the app's root: the app goes to the background");
            phone.Sleep();
        }
    }

    private string? Tap(Target target)
    {
        if (target.Element is VisualElement { IsEnabled: false })
        {
            return "[phone] that is disabled";
        }

        switch (target.Kind, target.Element)
        {
            case ("dialog", _):
                var (dialog, answer) = ((object, object?))target.Item!;
                // A prompt's accept button answers what was typed.
                PhoneDialogs.Answer(dialog, answer is PromptArguments prompt ? PhoneDialogs.PromptText[prompt] : answer);
                return null;
            case ("tab", ShellSection section):
                // A tab that carries a command (an action tab) runs it instead of being shown.
                if (ScreenPrinter.CommandOf(section) is { } tabCommand)
                {
                    var parameter = section.GetType().GetProperty("CommandParameter")?.GetValue(section);
                    if (tabCommand.CanExecute(parameter))
                    {
                        tabCommand.Execute(parameter);
                    }
                }
                else if (section.Parent is ShellItem item && item.CurrentItem == section)
                {
                    _ = section.Navigation.PopToRootAsync();
                }
                else if (section.Parent is IShellItemController itemController)
                {
                    itemController.ProposeSection(section);
                }

                return null;
            case ("top-tab", ShellContent content):
                ((ShellSection)content.Parent).CurrentItem = content;
                return null;
            case ("page-tab", Page page):
                ((TabbedPage)page.Parent).CurrentPage = page;
                return null;
            case ("menu", FlyoutPage flyout):
                flyout.IsPresented = !flyout.IsPresented;
                return null;
            case (_, IButton button):
                // A tap raises Pressed, Released and Clicked back to back within one call. On a
                // real touch screen, press and release come as separate touch events with time
                // between them.
                button.Pressed();
                button.Released();
                button.Clicked();
                return null;
            case ("tap" or "switch", View view) when ScreenPrinter.Taps(view).Count > 0:
                var taps = ScreenPrinter.Taps(view);
                var fewest = taps.Min(t => t.NumberOfTapsRequired);
                foreach (var tap in taps.Where(t => t.NumberOfTapsRequired == fewest))
                {
                    SendTapped.Invoke(tap, [view, null]);
                }

                return null;
            case ("command", Element element):
                var command = ScreenPrinter.CommandOf(element)!;
                var commandParameter = element.GetType().GetProperty("CommandParameter")?.GetValue(element);
                if (command.CanExecute(commandParameter))
                {
                    command.Execute(commandParameter);
                }

                return null;
            case (_, Switch toggle):
                toggle.IsToggled = !toggle.IsToggled;
                return null;
            case (_, CheckBox checkBox):
                checkBox.IsChecked = !checkBox.IsChecked;
                return null;
            case (_, RadioButton radio):
                radio.IsChecked = true;
                return null;
            case ("item", SelectableItemsView items):
                if (items.SelectionMode == SelectionMode.Single)
                {
                    items.SelectedItem = target.Item;
                }
                else if (items.SelectedItems is { } selected && !selected.Remove(target.Item!))
                {
                    selected.Add(target.Item!);
                }

                return null;
            case ("row", ListView list):
                list.NotifyRowTapped(target.Index, (Cell)target.Item!);
                return null;
            case ("toolbar", ToolbarItem toolbarItem):
                ((IMenuItemController)toolbarItem).Activate();
                return null;
            case ("refresh", RefreshView refresh):
                refresh.IsRefreshing = true;
                return null;
            case ("list", _):
                return Scroll(target);
            case ("input" or "picker" or "prompt", _):
                return "[phone] type N some text to fill it";
            default:
                return "[phone] nothing happens";
        }
    }

    /// <summary>TapGestureRecognizer.SendTapped(View sender, Func&lt;IElement?, Point?&gt;? getPosition) is internal.</summary>
    private static readonly MethodInfo SendTapped = typeof(TapGestureRecognizer)
        .GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)
        ?? throw new MissingMethodException(nameof(TapGestureRecognizer), "SendTapped");

    /// <summary>Shows more items; at the list's end the list asks for more (RemainingItemsThreshold).</summary>
    private string? Scroll(Target target)
    {
        var list = target.Element;
        var count = (list switch { ItemsView items => items.ItemsSource, ListView rows => rows.ItemsSource, _ => null })?.Cast<object>().Count();
        if (list is null || count is null)
        {
            return "[phone] that is not a list";
        }

        var shown = printer.Shown(list);
        // A scroll shows a fixed ItemsPerScroll more items, not an amount set by a finger's
        // distance on the screen. RemainingItemsThresholdReached is raised from that count,
        // whereas a real CollectionView raises it from the items actually visible.
        shown.Value = Math.Min(shown.Value + ScreenPrinter.ItemsPerScroll, Math.Max(count.Value, ScreenPrinter.ItemsPerScroll));
        if (list is ItemsView { RemainingItemsThreshold: >= 0 } view && shown.Value >= count - view.RemainingItemsThreshold)
        {
            view.SendRemainingItemsThresholdReached();
        }

        return null;
    }

    private static string? Type(Target target, string? text, bool enter)
    {
        if (target is { Kind: "prompt", Item: PromptArguments prompt })
        {
            var typed = text ?? PhoneDialogs.PromptText[prompt];
            PhoneDialogs.PromptText[prompt] = prompt.MaxLength >= 0 && typed.Length > prompt.MaxLength ? typed[..prompt.MaxLength] : typed;
            if (enter)
            {
                PhoneDialogs.Answer(prompt, PhoneDialogs.PromptText[prompt]);
            }

            return null;
        }

        switch (target.Element)
        {
            case Picker picker:
                if (text is null)
                {
                    return "[phone] type N and a choice";
                }

                var choices = picker.Items.Count > 0 ? picker.Items.Cast<object>().ToList() : picker.ItemsSource?.Cast<object>().ToList() ?? [];
                var index = int.TryParse(text, out var n) && n >= 1 && n <= choices.Count ? n - 1
                    // Items holds the texts shown (ItemDisplayBinding already applied); ItemsSource the objects.
                    : choices.FindIndex(c => string.Equals(picker.Items.Count == 0 && picker.ItemDisplayBinding is Binding { Path: { Length: > 0 } path }
                        ? c.GetType().GetProperty(path)?.GetValue(c)?.ToString() : c.ToString(), text, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                {
                    return $"[phone] the picker has no choice \"{text}\"";
                }

                picker.SelectedIndex = index;
                return null;
            case DatePicker datePicker:
                // The phone's date dialog: a date within the picker's range (written yyyy-MM-dd).
                if (!DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, out var date)
                    || date < datePicker.MinimumDate || date > datePicker.MaximumDate)
                {
                    return $"[phone] the date picker takes a date from {datePicker.MinimumDate:yyyy-MM-dd} to {datePicker.MaximumDate:yyyy-MM-dd}";
                }

                datePicker.Date = date.Date;
                return null;
            case InputView input and (Entry or Editor or SearchBar):
                if (!input.IsEnabled || input.IsReadOnly)
                {
                    return "[phone] that field takes no typing";
                }

                if (text is not null)
                {
                    // Typing sets the whole text in one assignment, so TextChanged fires once with
                    // the final text. On a real phone the keyboard changes the text one character
                    // at a time. The field is also never focused, so Focused and Unfocused are not
                    // raised as they would be when a real entry is tapped.
                    input.Text = input.MaxLength >= 0 && text.Length > input.MaxLength ? text[..input.MaxLength] : text;
                }

                if (enter)
                {
                    switch (input)
                    {
                        case Entry entry:
                            entry.SendCompleted();
                            break;
                        case SearchBar searchBar:
                            searchBar.OnSearchButtonPressed();
                            break;
                        case Editor editor:
                            editor.SendCompleted();
                            break;
                    }
                }

                return null;
            default:
                return "[phone] nothing to type into there";
        }
    }
}
