// Stand-in for the phone's device services: MAUI Essentials answered on this machine (files, console).
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using HarmonyLib;
using Microsoft.Maui.Controls.Internals;

namespace PhoneHost;

/// <summary>
/// Sets MAUI's static facades (Preferences.Default, Connectivity.Current, ...) to this machine's
/// answers. They keep their implementation in private statics behind internal SetDefault/SetCurrent,
/// so those are called by reflection; Permissions has none, so its platform checks are patched.
/// </summary>
public static class DeviceServices
{
    public static PhoneConnectivity Connectivity { get; } = new();

    public static PhoneGeolocation Geolocation { get; } = new();

    /// <summary>Permission answers by permission name ("LocationWhenInUse", ...); unnamed ones are Granted.</summary>
    public static Dictionary<string, PermissionStatus> Permissions { get; } = new(StringComparer.OrdinalIgnoreCase);

    public static void Install(PhoneDispatcher dispatcher, string folder, Assembly appAssembly)
    {
        Directory.CreateDirectory(folder);
        LoadPackage(appAssembly, []);
        DispatcherProvider.SetCurrent(dispatcher);
        // MainThread.IsMainThread / BeginInvokeOnMainThread go to the dispatcher's thread.
        Invoke(typeof(MainThread), "SetCustomImplementation",
            (Func<bool>)(() => !dispatcher.IsDispatchRequired), (Action<Action>)(a => dispatcher.Dispatch(a)));

        Invoke(typeof(Preferences), "SetDefault", new PhonePreferences(folder));
        Invoke(typeof(SecureStorage), "SetDefault", new PhoneSecureStorage(Path.Combine(folder, "secure-storage.json")));
        Invoke(typeof(FileSystem), "SetCurrent", new PhoneFileSystem(folder, appAssembly));
        // On Android the app's documents and local data folders (Environment.SpecialFolder.MyDocuments,
        // LocalApplicationData) are in its files folder; .NET on this machine reads them from
        // XDG_DOCUMENTS_DIR and XDG_DATA_HOME.
        var files = Directory.CreateDirectory(Path.Combine(folder, "files")).FullName;
        Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", files);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", files);
        Invoke(typeof(AppInfo), "SetCurrent", new PhoneAppInfo(appAssembly));
        Invoke(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        Invoke(typeof(DeviceDisplay), "SetCurrent", new PhoneDisplay());
        Invoke(typeof(Microsoft.Maui.Networking.Connectivity), "SetCurrent", Connectivity);
        Invoke(typeof(Microsoft.Maui.Devices.Sensors.Geolocation), "SetDefault", Geolocation);
        Invoke(typeof(Geocoding), "SetCurrent", new PhoneGeocoding());
        Invoke(typeof(Launcher), "SetDefault", new PhoneLauncher());
        Invoke(typeof(Browser), "SetDefault", new PhoneBrowser());
        Invoke(typeof(Email), "SetDefault", new PhoneEmail());
        Invoke(typeof(Map), "SetDefault", new PhoneMap());
        Invoke(typeof(PhoneDialer), "SetDefault", new PhonePhoneDialer());
        // MAUI's own version tracking, kept in the preferences set above, as the phone keeps it.
        VersionTracking.Track();

        var harmony = new Harmony("PhoneHost.Permissions");
        var platformPermission = typeof(Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission);
        harmony.Patch(platformPermission.GetMethod(nameof(Microsoft.Maui.ApplicationModel.Permissions.BasePermission.CheckStatusAsync)),
            prefix: new HarmonyMethod(typeof(DeviceServices), nameof(CheckStatus)));
        harmony.Patch(platformPermission.GetMethod(nameof(Microsoft.Maui.ApplicationModel.Permissions.BasePermission.RequestAsync)),
            prefix: new HarmonyMethod(typeof(DeviceServices), nameof(Request)));
        harmony.Patch(platformPermission.GetMethod(nameof(Microsoft.Maui.ApplicationModel.Permissions.BasePermission.ShouldShowRationale)),
            prefix: new HarmonyMethod(typeof(DeviceServices), nameof(ShouldShowRationale)));
        harmony.Patch(platformPermission.GetMethod(nameof(Microsoft.Maui.ApplicationModel.Permissions.BasePermission.EnsureDeclared)),
            prefix: new HarmonyMethod(typeof(DeviceServices), nameof(EnsureDeclared)));
        PhoneDialogs.Install(harmony);
    }

    /// <summary>
    /// Loads the app's package (its assemblies and those they use) as the phone does when it starts
    /// the app: XAML read at run time finds the XML namespaces of the libraries only in assemblies
    /// already loaded when it first reads one.
    /// </summary>
    private static void LoadPackage(Assembly assembly, HashSet<string> loaded)
    {
        foreach (var reference in assembly.GetReferencedAssemblies().Where(reference => loaded.Add(reference.FullName)))
        {
            try
            {
                LoadPackage(Assembly.Load(reference), loaded);
            }
            catch (FileNotFoundException)
            {
                // Referenced by a library but not shipped with the app (a platform-only assembly).
            }
        }
    }

    private static void Invoke(Type type, string method, params object[] args) =>
        (type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            ?? throw new MissingMethodException(type.FullName, method)).Invoke(null, args);

    private static PermissionStatus StatusOf(object permission) =>
        Permissions.TryGetValue(permission.GetType().Name, out var status) ? status : PermissionStatus.Granted;

    /// <summary>
    /// As a Harmony prefix returning false, this skips the platform check. The status comes from
    /// the Permissions table, and any name not in it is Granted, instead of coming from the system.
    /// </summary>
    private static bool CheckStatus(object __instance, ref Task<PermissionStatus> __result)
    {
        __result = Task.FromResult(StatusOf(__instance));
        return false;
    }

    /// <summary>
    /// No system dialog is shown and the answer is the one CheckStatus gives, so asking never turns
    /// a Denied status into Granted.
    /// </summary>
    private static bool Request(object __instance, ref Task<PermissionStatus> __result)
    {
        var status = StatusOf(__instance);
        Console.WriteLine($"[phone] permission {__instance.GetType().Name} asked: {status}");
        __result = Task.FromResult(status);
        return false;
    }

    /// <summary>
    /// Always false, whereas Android can say true after the user has refused the permission once.
    /// </summary>
    private static bool ShouldShowRationale(ref bool __result)
    {
        __result = false;
        return false;
    }

    /// <summary>
    /// Skips the manifest check, so a permission the app never declared does not throw
    /// PermissionException as it would on a device.
    /// </summary>
    private static bool EnsureDeclared() => false;
}

/// <summary>
/// The phone's system dialogs (DisplayAlert, DisplayActionSheet, DisplayPromptAsync). A page shows
/// them through its window's platform alert manager, which exists only with handlers, so the three
/// methods the others forward to are patched: the dialog opens here, the screen printer shows it on
/// top, and a tap answers it.
/// </summary>
public static class PhoneDialogs
{
    /// <summary>The open dialogs, oldest first: AlertArguments, ActionSheetArguments, PromptArguments or PhoneTimePickerDialog.</summary>
    public static List<object> Open { get; } = [];

    /// <summary>What was typed into an open prompt.</summary>
    public static Dictionary<PromptArguments, string> PromptText { get; } = [];

    internal static void Install(Harmony harmony)
    {
        Patch(harmony, nameof(Page.DisplayAlertAsync), [typeof(string), typeof(string), typeof(string), typeof(string), typeof(FlowDirection)], nameof(Alert));
        Patch(harmony, nameof(Page.DisplayActionSheetAsync), [typeof(string), typeof(string), typeof(string), typeof(FlowDirection), typeof(string[])], nameof(ActionSheet));
        Patch(harmony, nameof(Page.DisplayPromptAsync), [typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(int), typeof(Keyboard), typeof(string)], nameof(Prompt));
        PhoneTimePickerDialog.Install(harmony);
    }

    private static void Patch(Harmony harmony, string method, Type[] parameters, string prefix) =>
        harmony.Patch(typeof(Page).GetMethod(method, parameters) ?? throw new MissingMethodException(nameof(Page), method),
            prefix: new HarmonyMethod(typeof(PhoneDialogs), prefix));

    /// <summary>
    /// The platform dialog is skipped and the flow direction is ignored. The returned task stays
    /// pending until Answer completes it.
    /// </summary>
    private static bool Alert(string title, string message, string accept, string cancel, ref Task<bool> __result)
    {
        var dialog = new AlertArguments(title, message, accept, cancel);
        Open.Add(dialog);
        __result = dialog.Result.Task;
        return false;
    }

    private static bool ActionSheet(string title, string cancel, string destruction, string[] buttons, ref Task<string> __result)
    {
        var dialog = new ActionSheetArguments(title, cancel, destruction, buttons);
        Open.Add(dialog);
        __result = dialog.Result.Task;
        return false;
    }

    private static bool Prompt(string title, string message, string accept, string cancel, string placeholder, int maxLength,
        Keyboard keyboard, string initialValue, ref Task<string> __result)
    {
        var dialog = new PromptArguments(title, message, accept, cancel, placeholder, maxLength, keyboard, initialValue);
        Open.Add(dialog);
        PromptText[dialog] = initialValue ?? "";
        __result = dialog.Result.Task;
        return false;
    }

    /// <summary>Closes the dialog with the answer its button gives (the back button gives the cancel answer).</summary>
    public static void Answer(object dialog, object? answer)
    {
        Open.Remove(dialog);
        switch (dialog)
        {
            case AlertArguments alert:
                alert.SetResult(answer is true);
                break;
            case ActionSheetArguments sheet:
                sheet.SetResult(answer as string);
                break;
            case PromptArguments prompt:
                PromptText.Remove(prompt);
                prompt.SetResult(answer as string);
                break;
            case PhoneTimePickerDialog { Chosen: { } chosen } picker when answer is true:
                picker.Owner.SelectedDateTime = chosen;
                break;
        }
    }
}

/// <summary>A key/value store kept as one JSON file per shared name.</summary>
public class JsonFileStore(string path)
{
    private readonly object _gate = new();
    private Dictionary<string, string>? _values;

    private Dictionary<string, string> Values => _values ??= File.Exists(path)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new()
        : new();

    public string? Get(string key)
    {
        lock (_gate) return Values.TryGetValue(key, out var value) ? value : null;
    }

    public bool ContainsKey(string key)
    {
        lock (_gate) return Values.ContainsKey(key);
    }

    public void Set(string key, string value)
    {
        lock (_gate) { Values[key] = value; Save(); }
    }

    public bool Remove(string key)
    {
        lock (_gate) { var removed = Values.Remove(key); Save(); return removed; }
    }

    public void Clear()
    {
        lock (_gate) { Values.Clear(); Save(); }
    }

    private void Save() => File.WriteAllText(path, JsonSerializer.Serialize(_values, new JsonSerializerOptions { WriteIndented = true }));
}

public class PhonePreferences(string folder) : IPreferences
{
    private readonly Dictionary<string, JsonFileStore> _stores = new();

    private JsonFileStore Store(string? sharedName)
    {
        lock (_stores)
        {
            var name = string.IsNullOrEmpty(sharedName) ? "preferences" : $"preferences.{sharedName}";
            if (!_stores.TryGetValue(name, out var store))
            {
                _stores[name] = store = new JsonFileStore(Path.Combine(folder, name + ".json"));
            }

            return store;
        }
    }

    public bool ContainsKey(string key, string? sharedName = null) => Store(sharedName).ContainsKey(key);

    public void Remove(string key, string? sharedName = null) => Store(sharedName).Remove(key);

    public void Clear(string? sharedName = null) => Store(sharedName).Clear();

    /// <summary>
    /// Any value is written through Convert.ToString here. MAUI's Preferences accepts only strings,
    /// numbers, bools, DateTime and DateTimeOffset, and throws NotSupportedException for any other
    /// type.
    /// </summary>
    public void Set<T>(string key, T value, string? sharedName = null)
    {
        if (value is null)
        {
            Remove(key, sharedName);
            return;
        }

        Store(sharedName).Set(key, value switch
        {
            DateTime dateTime => dateTime.ToBinary().ToString(CultureInfo.InvariantCulture),
            DateTimeOffset offset => offset.ToString("O", CultureInfo.InvariantCulture),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture)!
        });
    }

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        var text = Store(sharedName).Get(key);
        if (text is null)
        {
            return defaultValue;
        }

        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        object value = type == typeof(DateTime) ? DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture))
            : type == typeof(DateTimeOffset) ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture)
            : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        return (T)value;
    }
}

/// <summary>
/// Values lie unencrypted in a plain JSON file, unlike MAUI's SecureStorage, which encrypts them
/// with the platform key store.
/// </summary>
public class PhoneSecureStorage(string path) : ISecureStorage
{
    private readonly JsonFileStore _store = new(path);

    public Task<string?> GetAsync(string key) => Task.FromResult(_store.Get(key));

    public Task SetAsync(string key, string value)
    {
        _store.Set(key, value);
        return Task.CompletedTask;
    }

    public bool Remove(string key) => _store.Remove(key);

    public void RemoveAll() => _store.Clear();
}

public class PhoneFileSystem(string folder, Assembly appAssembly) : IFileSystem
{
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(folder, "cache")).FullName;

    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(folder, "files")).FullName;

    /// <summary>The app package's files are the files beside the app's assembly.</summary>
    private string PackagePath(string filename) =>
        Path.Combine(Path.GetDirectoryName(appAssembly.Location) ?? AppContext.BaseDirectory, filename);

    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(PackagePath(filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(PackagePath(filename)));
}

public class PhoneAppInfo(Assembly appAssembly) : IAppInfo
{
    private readonly AssemblyName _name = appAssembly.GetName();

    public string PackageName => _name.Name!.ToLowerInvariant();

    public string Name => _name.Name!;

    public string VersionString => Version.ToString(3);

    public Version Version => _name.Version ?? new Version(1, 0, 0);

    public string BuildString => Version.Revision < 0 ? "0" : Version.Revision.ToString(CultureInfo.InvariantCulture);

    public void ShowSettingsUI() => Console.WriteLine($"[phone] opens the system settings of {PackageName}");

    /// <summary>
    /// Always Light, whereas MAUI's AppInfo reports the theme the system is set to.
    /// </summary>
    public AppTheme RequestedTheme => AppTheme.Light;

    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;

    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

/// <summary>The stand-in describes itself: a virtual Android phone.</summary>
public class PhoneDeviceInfo : IDeviceInfo
{
    public string Model => "PhoneHost";

    public string Manufacturer => "PhoneHost";

    public string Name => Environment.MachineName;

    public string VersionString => Version.ToString();

    public Version Version { get; } = new(14, 0);

    public DevicePlatform Platform => DevicePlatform.Android;

    public DeviceIdiom Idiom => DeviceIdiom.Phone;

    public DeviceType DeviceType => DeviceType.Virtual;
}

/// <summary>A portrait phone display, 1080 x 2400 pixels.</summary>
public class PhoneDisplay : IDeviceDisplay
{
    /// <summary>
    /// The flag is only stored and nothing keeps a screen awake, unlike MAUI's DeviceDisplay, which
    /// holds the screen on while it is true.
    /// </summary>
    public bool KeepScreenOn { get; set; }

    public DisplayInfo MainDisplayInfo { get; } = new(1080, 2400, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);

    /// <summary>
    /// Never raised, so a rotation or density change is not reported as MAUI's DeviceDisplay would
    /// report it.
    /// </summary>
    public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged { add { } remove { } }
}

public class PhoneConnectivity : IConnectivity
{
    private bool _online = true;

    public IEnumerable<ConnectionProfile> ConnectionProfiles => _online ? [ConnectionProfile.WiFi] : [];

    public NetworkAccess NetworkAccess => _online ? NetworkAccess.Internet : NetworkAccess.None;

    public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;

    public void SetOnline(bool online)
    {
        if (_online == online)
        {
            return;
        }

        _online = online;
        ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
    }
}

/// <summary>The phone stands at a set position (settable with the host's "location" command).</summary>
public class PhoneGeolocation : IGeolocation
{
    public double Latitude { get; set; } = 51.5074;

    public double Longitude { get; set; } = -0.1278;

    private Location Here => new(Latitude, Longitude, DateTimeOffset.Now) { Accuracy = 10 };

    public Task<Location?> GetLastKnownLocationAsync() => Task.FromResult<Location?>(Here);

    /// <summary>
    /// The request's accuracy and timeout and the cancellation token are ignored, and the set
    /// position returns at once.
    /// </summary>
    public Task<Location?> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult<Location?>(Here);

    public bool IsListeningForeground { get; private set; }

    public bool IsEnabled => true;

    public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request)
    {
        IsListeningForeground = true;
        LocationChanged?.Invoke(this, new GeolocationLocationChangedEventArgs(Here));
        return Task.FromResult(true);
    }

    public void StopListeningForeground() => IsListeningForeground = false;

    /// <summary>Moves the phone; a listening app is told the new position, as a phone's location provider does.</summary>
    public void MoveTo(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;
        if (IsListeningForeground)
        {
            LocationChanged?.Invoke(this, new GeolocationLocationChangedEventArgs(Here));
        }
    }

    public event EventHandler<GeolocationLocationChangedEventArgs>? LocationChanged;

    /// <summary>
    /// Never raised, so listening here cannot fail the way it can on a device with location turned
    /// off.
    /// </summary>
    public event EventHandler<GeolocationListeningFailedEventArgs>? ListeningFailed { add { } remove { } }
}

/// <summary>No geocoder on this machine: addresses and positions find nothing.</summary>
public class PhoneGeocoding : IGeocoding
{
    public Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude)
    {
        Console.WriteLine($"[phone] geocoder asked for {latitude}, {longitude}: nothing found");
        return Task.FromResult(Enumerable.Empty<Placemark>());
    }

    public Task<IEnumerable<Location>> GetLocationsAsync(string address)
    {
        Console.WriteLine($"[phone] geocoder asked for \"{address}\": nothing found");
        return Task.FromResult(Enumerable.Empty<Location>());
    }
}

public class PhoneLauncher : ILauncher
{
    /// <summary>
    /// Always true, whereas MAUI's Launcher answers whether some installed app handles the URI.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri)
    {
        Console.WriteLine($"[phone] opens {uri}");
        return Task.FromResult(true);
    }

    public Task<bool> OpenAsync(OpenFileRequest request)
    {
        Console.WriteLine($"[phone] opens the file {request.File?.FullPath} ({request.Title})");
        return Task.FromResult(true);
    }

    /// <summary>
    /// Never false, since OpenAsync here always succeeds. MAUI's TryOpenAsync returns false when no
    /// app can open the URI.
    /// </summary>
    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
}

public class PhoneBrowser : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        Console.WriteLine($"[phone] browser ({options?.LaunchMode}) opens {uri}");
        return Task.FromResult(true);
    }
}

public class PhoneEmail : IEmail
{
    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage? message)
    {
        Console.WriteLine($"[phone] e-mail to {string.Join(", ", message?.To ?? [])}: \"{message?.Subject}\"\n{message?.Body}");
        return Task.CompletedTask;
    }
}

public class PhoneMap : IMap
{
    public Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
    {
        Console.WriteLine($"[phone] map opens {latitude}, {longitude} ({options?.Name})");
        return Task.CompletedTask;
    }

    public Task OpenAsync(Placemark placemark, MapLaunchOptions options)
    {
        Console.WriteLine($"[phone] map opens {placemark} ({options?.Name})");
        return Task.CompletedTask;
    }

    public async Task<bool> TryOpenAsync(double latitude, double longitude, MapLaunchOptions options)
    {
        await OpenAsync(latitude, longitude, options);
        return true;
    }

    public async Task<bool> TryOpenAsync(Placemark placemark, MapLaunchOptions options)
    {
        await OpenAsync(placemark, options);
        return true;
    }
}

public class PhonePhoneDialer : IPhoneDialer
{
    public bool IsSupported => true;

    public void Open(string number) => Console.WriteLine($"[phone] dialer opens {number}");
}
