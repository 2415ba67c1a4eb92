using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using PhoneHost;

namespace Tests.Jobs.Harness;

/// <summary>
/// A brand app on the phone stand-in (its device services, its main thread, its screen printer and
/// commands), driven as a user does: by the texts on the screen. Each command waits until what it
/// names is on the screen (the app may still be loading) and then until the app has settled.
/// The phone's data is in a folder of its own, deleted on Dispose.
/// </summary>
public sealed partial class JobPhone : IDisposable
{
    private const int QuietMs = 300;

    private readonly StringBuilder _log = new();
    private readonly TextWriter _console = Console.Out;
    private readonly string _folder;
    private PhoneDispatcher _dispatcher = null!;
    private Phone _phone = null!;
    private readonly ScreenPrinter _printer = new(new MopupsPopupSource());
    private InputLoop _input = null!;
    private Thread _mainThread = null!;
    private bool _disposed;

    /// <summary>How long a command waits for what it names to be on the screen.</summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

    /// <summary>What the API stand-in has printed, whose last lines a timeout's message shows.</summary>
    public Func<string> ApiOutput { get; set; } = () => "";

    private JobPhone(string name)
    {
        _folder = Path.Combine(Path.GetTempPath(), "solbelio-jobs", $"{name}-{Guid.NewGuid():N}");
    }

    /// <summary>
    /// Starts the app (its MauiProgram as the phone runs it) against the API at apiUrl, on a phone
    /// with fresh data, and waits until it has settled.
    /// </summary>
    public static async Task<JobPhone> StartAsync(Func<MauiApp> createMauiApp, Assembly appAssembly, string apiUrl)
    {
        var phone = new JobPhone(appAssembly.GetName().Name!);
        await Task.Run(() => phone.Start(createMauiApp, appAssembly, apiUrl));
        return phone;
    }

    /// <summary>The phone itself (app, window), to be read on its main thread through <see cref="Read{T}"/>.</summary>
    public Phone Phone => _phone;

    /// <summary>What the phone and the app printed (the phone's launcher, browser, e-mail, dialer, permission lines).</summary>
    public string Log
    {
        get { lock (_log) return _log.ToString(); }
    }

    /// <summary>The screen as the phone stand-in prints it, once the app has settled.</summary>
    public string Screen
    {
        get
        {
            _dispatcher.WaitIdle(QuietMs, (int)Timeout.TotalMilliseconds);
            return _dispatcher.Run(() => _printer.Render(_phone), host: true);
        }
    }

    /// <summary>Taps the element showing the text (a button, tab, list item, dialog button...).</summary>
    public Task Tap(string text) => Act($"something showing \"{text}\"", (_, labels) => Find(labels, text, inputs: false), n => $"tap {n}");

    /// <summary>
    /// Taps the last element whose label is the text (a button named like a tab above it), once it is
    /// enabled.
    /// </summary>
    public Task TapLast(string text) => Act($"the last \"{text}\" enabled", (_, labels) =>
        labels.LastOrDefault(l => Normalize(l.Label).Replace(" (disabled)", "").Equals(text, StringComparison.OrdinalIgnoreCase)) is { } last
        && !last.Label.EndsWith("(disabled)") ? last.Number : null, n => $"tap {n}");

    /// <summary>Types into the entry (or chooses in the picker) named by its placeholder, title or the label above it.</summary>
    public Task Type(string field, string text) => Act($"a field \"{field}\"", (_, labels) => Find(labels, field, inputs: true), n => $"type {n} {text}");

    /// <summary>Types (if text is given) into the field and presses the keyboard's Enter key.</summary>
    public Task Enter(string field, string? text = null) =>
        Act($"a field \"{field}\"", (_, labels) => Find(labels, field, inputs: true), n => $"enter {n} {text}".TrimEnd());

    /// <summary>Taps the switch, check box or radio button beside the text.</summary>
    public Task Check(string text) => Act($"a switch beside \"{text}\"", (_, labels) => SwitchBeside(labels, text), n => $"tap {n}");

    /// <summary>Runs a phone stand-in command as typed at its prompt ("back", "net off", "push {...}"...).</summary>
    public Task Do(string command) => Act(command, (_, _) => 0, _ => command);

    public Task Back() => Do("back");

    /// <summary>Waits until the screen shows the text; answers the screen.</summary>
    public Task<string> WaitFor(string text) => WaitUntil($"\"{text}\" on the screen", screen => screen.Contains(text, StringComparison.OrdinalIgnoreCase));

    /// <summary>Waits until the screen no longer shows the text; answers the screen.</summary>
    public Task<string> WaitGone(string text) => WaitUntil($"\"{text}\" gone from the screen", screen => !screen.Contains(text, StringComparison.OrdinalIgnoreCase));

    /// <summary>Reads the app's state on its main thread.</summary>
    public T Read<T>(Func<Phone, T> read) => _dispatcher.Run(() => read(_phone), host: true);

    public async Task<string> WaitUntil(string what, Func<string, bool> condition)
    {
        var end = DateTime.UtcNow + Timeout;
        while (true)
        {
            var screen = await Task.Run(() => Screen);
            if (condition(screen))
            {
                return screen;
            }

            if (DateTime.UtcNow > end)
            {
                throw TimedOut(what, screen);
            }

            await Task.Delay(100);
        }
    }

    private TimeoutException TimedOut(string what, string screen)
    {
        var calls = string.Join("\n", ApiOutput().Split('\n').TakeLast(30));
        return new TimeoutException($"waited {Timeout.TotalSeconds:0} s for {what}; the screen:\n{screen}\n{Log}\nthe API stand-in's last lines:\n{calls}");
    }

    /// <summary>
    /// Waits until choose finds its number on a screen printed just now, runs the command for it on
    /// the same screen (the numbers change with each print), then waits until the app has settled.
    /// </summary>
    private Task Act(string what, Func<string, List<Mark>, int?> choose, Func<int, string> command) => Task.Run(() =>
    {
        var end = DateTime.UtcNow + Timeout;
        while (true)
        {
            _dispatcher.WaitIdle(QuietMs, (int)Timeout.TotalMilliseconds);
            var (done, screen, message) = _dispatcher.Run(() =>
            {
                var screen = _printer.Render(_phone);
                if (choose(screen, Labels(screen)) is not { } number)
                {
                    return (false, screen, (string?)null);
                }

                return (true, screen, _input.Execute(command(number)));
            }, host: false);
            if (done)
            {
                if (message is not null && (message.Contains("nothing") || message.Contains("disabled") || message.Contains("unknown") || message.Contains(" no ")))
                {
                    throw new InvalidOperationException($"{command(0)}: {message}; the screen:\n{screen}");
                }

                _dispatcher.WaitIdle(QuietMs, (int)Timeout.TotalMilliseconds);
                return;
            }

            if (DateTime.UtcNow > end)
            {
                throw TimedOut(what, screen);
            }

            Thread.Sleep(100);
        }
    });

    /// <summary>
    /// The element that best shows the text: the one whose label is the text, else the shortest label
    /// holding it (a button rather than the card around it). A field is found by its placeholder or
    /// title, else as the first field below a text holding the name. Disabled elements are waited out.
    /// </summary>
    private int? Find(List<Mark> labels, string text, bool inputs)
    {
        var candidates = labels.Where(l => inputs == l.Kind is "input" or "picker" or "prompt" && !l.Label.EndsWith("(disabled)")).ToList();
        if (inputs)
        {
            return candidates.Where(l => FieldName(l.Label).Contains(text, StringComparison.OrdinalIgnoreCase)).Select(l => (int?)l.Number).FirstOrDefault()
                   ?? FieldBelow(candidates, text);
        }

        return candidates.Where(l => Normalize(l.Label).Equals(text, StringComparison.OrdinalIgnoreCase)).Select(l => (int?)l.Number).FirstOrDefault()
               ?? candidates.Where(l => l.Label.Contains(text, StringComparison.OrdinalIgnoreCase)).OrderBy(l => l.Label.Length).Select(l => (int?)l.Number).FirstOrDefault();
    }

    /// <summary>The switch or check box beside the text: on its line or the nearest line above or below it.</summary>
    private int? SwitchBeside(List<Mark> labels, string text)
    {
        var at = Array.FindIndex(_screenLines, line => line.Contains(text, StringComparison.OrdinalIgnoreCase));
        return at < 0 ? null : labels.Where(l => l.Kind == "switch").OrderBy(l => Math.Abs(l.Line - at) * 2 + (l.Line > at ? 1 : 0))
            .Select(l => (int?)l.Number).FirstOrDefault();
    }

    private int? FieldBelow(List<Mark> fields, string text)
    {
        var lines = _screenLines;
        var at = Array.FindIndex(lines, line => !NumberMark().IsMatch(line) && line.Contains(text, StringComparison.OrdinalIgnoreCase));
        if (at < 0)
        {
            return null;
        }

        var below = lines.Skip(at + 1).SelectMany(line => NumberMark().Matches(line)).Select(m => int.Parse(m.Groups[1].Value));
        return below.Cast<int?>().FirstOrDefault(n => fields.Any(f => f.Number == n));
    }

    private string[] _screenLines = [];

    /// <summary>
    /// Each number on the printed screen with its label: the text after it up to the next number on
    /// the line; for a block ("[N] &gt;" alone) the lines indented under it.
    /// </summary>
    private List<Mark> Labels(string screen)
    {
        var lines = _screenLines = screen.Split('\n');
        var labels = new List<Mark>();
        for (var i = 0; i < lines.Length; i++)
        {
            var marks = NumberMark().Matches(lines[i]);
            for (var m = 0; m < marks.Count; m++)
            {
                var start = marks[m].Index + marks[m].Length;
                var label = lines[i][start..(m + 1 < marks.Count ? marks[m + 1].Index : lines[i].Length)].Trim();
                if (label == ">")
                {
                    var indent = Indent(lines[i]);
                    label = string.Join(" / ", lines.Skip(i + 1).TakeWhile(line => line.Length > 0 && Indent(line) > indent).Select(line => line.Trim()));
                }

                var number = int.Parse(marks[m].Groups[1].Value);
                labels.Add(new Mark(number, label, _printer.Targets.ElementAtOrDefault(number - 1)?.Kind ?? "", i));
            }
        }

        return labels;
    }

    private static int Indent(string line) => line.Length - line.TrimStart().Length;

    /// <summary>"(Log in)" is the button Log in, "> Contact us" the view Contact us, "Account*" the current tab Account.</summary>
    private static string Normalize(string label)
    {
        label = label.TrimStart('>', ' ').TrimEnd('*');
        return label.StartsWith('(') && label.EndsWith(')') ? label[1..^1] : label;
    }

    /// <summary>Entry "placeholder": text, Picker "title": choice, Search "placeholder": text.</summary>
    private static string FieldName(string label) => FieldNameMark().Match(label) is { Success: true } match ? match.Groups[1].Value : "";

    /// <summary>A number on the printed screen: what it is labelled, the kind of target, its line.</summary>
    private sealed record Mark(int Number, string Label, string Kind, int Line);

    [GeneratedRegex(@"\[(\d+)\]")]
    private static partial Regex NumberMark();

    [GeneratedRegex("^[A-Za-z]+ \"([^\"]*)\"")]
    private static partial Regex FieldNameMark();

    private void Start(Func<MauiApp> createMauiApp, Assembly appAssembly, string apiUrl)
    {
        Environment.SetEnvironmentVariable("SOLBELIO_API_URL", apiUrl);
        Console.SetOut(new LogWriter(_log, _console));
        // The app's own log is off on this phone: the errors it logs are printed to the phone's log.
        Serilog.Log.Logger = new Serilog.LoggerConfiguration().WriteTo.Sink(new ErrorSink()).CreateLogger();
        // The phone's settings are process-wide: each app starts on a phone as it comes.
        PhoneDialogs.Open.Clear();
        PhoneDialogs.PromptText.Clear();
        DeviceServices.Permissions.Clear();
        DeviceServices.Connectivity.SetOnline(true);
        DeviceServices.Geolocation.Latitude = new PhoneGeolocation().Latitude;
        DeviceServices.Geolocation.Longitude = new PhoneGeolocation().Longitude;
        // As in a new app process: no popup pages kept from an app started before in this one.
        (typeof(global::NORRATEC.Services.Maui.PopupService).GetField("CachedPopups", BindingFlags.NonPublic | BindingFlags.Static)?
            .GetValue(null) as System.Collections.IDictionary)?.Clear();

        using var started = new ManualResetEventSlim();
        Exception? error = null;
        _mainThread = new Thread(() =>
        {
            _dispatcher = new PhoneDispatcher();
            DeviceServices.Install(_dispatcher, _folder, appAssembly);
            _phone = Phone.Create(_dispatcher);
            _input = new InputLoop(_phone, _printer);
            _dispatcher.Dispatch(() =>
            {
                try
                {
                    _phone.Start(createMauiApp);
                }
                catch (Exception e)
                {
                    error = e;
                }

                started.Set();
            });
            _dispatcher.Run();
        }) { IsBackground = true, Name = "JobPhone main" };
        _mainThread.Start();
        if (!started.Wait(TimeSpan.FromMinutes(1)) || error is not null)
        {
            Dispose();
            throw new InvalidOperationException("the app did not start", error);
        }

        _dispatcher.WaitIdle(QuietMs, (int)Timeout.TotalMilliseconds);
    }

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        _disposed = true;
        if (_dispatcher is not null)
        {
            // Dialogs are process-wide on the phone stand-in: none is left for the next app.
            _dispatcher.Run(() =>
            {
                foreach (var dialog in PhoneDialogs.Open.ToList())
                {
                    PhoneDialogs.Answer(dialog, null);
                }

                return 0;
            }, host: false);
            _dispatcher.Stop();
            _mainThread.Join(TimeSpan.FromSeconds(10));
            // As when the app's process ends, its popups are gone and nothing of the app runs on their going
            // (Mopups' popup stack is process-wide, and the apps of a test run share the process).
            var popups = Mopups.Services.MopupService.Instance;
            (popups.GetType().GetField("_popupStack", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(popups) as System.Collections.IList)?.Clear();
        }

        Console.SetOut(_console);
        try
        {
            Directory.Delete(_folder, true);
        }
        catch (IOException)
        {
            // A file the app still holds open; the temporary folder is cleared by the system.
        }
    }

    /// <summary>Prints the errors the app logs.</summary>
    private sealed class ErrorSink : Serilog.Core.ILogEventSink
    {
        public void Emit(Serilog.Events.LogEvent logEvent)
        {
            if (logEvent.Level >= Serilog.Events.LogEventLevel.Error)
            {
                Console.WriteLine($"[app log] {logEvent.RenderMessage()} {logEvent.Exception}");
            }
        }
    }

    /// <summary>Keeps what is printed and passes it on.</summary>
    private sealed class LogWriter(StringBuilder log, TextWriter inner) : TextWriter
    {
        public override Encoding Encoding => inner.Encoding;

        public override void Write(char value)
        {
            lock (log) log.Append(value);
            inner.Write(value);
        }

        public override void Write(string? value)
        {
            lock (log) log.Append(value);
            inner.Write(value);
        }

        public override void WriteLine(string? value)
        {
            lock (log) log.AppendLine(value);
            inner.WriteLine(value);
        }
    }
}
