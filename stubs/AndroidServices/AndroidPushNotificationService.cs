// Stand-in for the Android implementation of IAndroidPushNotificationService (NORRATEC.Services.Maui's AndroidPushNotificationService, Firebase and the notification hub): registration hands out a token made on this machine, received notifications are shown as the phone stand-in shows what it opens: printed on its console.
using System.Collections;
using System.Text.Json;
using MITAREL.Agnostics.Abstractions.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;

namespace AndroidServices;

public class AndroidPushNotificationService : IAndroidPushNotificationService
{
    private const string MessageTitleName = "title";
    private const string MessageBodyName = "message";
    private const string DeviceTokenKey = "AndroidServicesPushDeviceTokenKey";

    private readonly IMitarelLogger _logger;

    public AndroidPushNotificationService(IMitarelLogger logger)
    {
        _logger = logger;
    }

    public event EventHandler<RegisteredForRemoteNotificationArgs>? RegisteredForRemoteNotifications;

    /// <summary>
    /// Enabled once the device has been registered and holds its token.
    /// </summary>
    public bool IsPushNotificationsEnabled => !string.IsNullOrEmpty(Preferences.Default.Get(DeviceTokenKey, string.Empty));

    /// <summary>
    /// As on Android, nothing happens without the hub's settings. The device token is made once on
    /// this machine and kept, so registering again hands out the same one.
    /// </summary>
    public void RegisterForPushNotifications(string connectionString, string appIdentifier, long? memberId = null)
    {
        if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appIdentifier))
        {
            return;
        }

        var deviceToken = Preferences.Default.Get(DeviceTokenKey, string.Empty);
        if (string.IsNullOrEmpty(deviceToken))
        {
            deviceToken = Guid.NewGuid().ToString("N");
            Preferences.Default.Set(DeviceTokenKey, deviceToken);
        }

        _logger.Information($"[push] registered with {appIdentifier}{(memberId is null ? string.Empty : $" for member {memberId}")}");
        RegisteredForRemoteNotifications?.Invoke(this, new RegisteredForRemoteNotificationArgs(deviceToken));
    }

    public void UnregisterFromPushNotifications(string connectionString, string appIdentifier, string? pns = null)
    {
        if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appIdentifier))
        {
            return;
        }

        Preferences.Default.Remove(DeviceTokenKey);
        _logger.Information($"[push] unregistered from {appIdentifier}");
    }

    /// <summary>
    /// Shows the notification's title and message, read from the delivered data: JSON text (as the
    /// phone stand-in delivers it) or key-value pairs.
    /// </summary>
    public void HandleRemoteNotification(AndroidPushNotification pushNotification)
    {
        try
        {
            var (title, message) = ReadTitleAndMessage(pushNotification.Payload);
            // The system tray of this machine's phone: the notification is printed where the phone prints.
            Console.WriteLine($"[phone] notification \"{title}\": {message}");
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
        }
    }

    private static (string? Title, string? Message) ReadTitleAndMessage(object payload)
    {
        switch (payload)
        {
            case string json:
                using (var document = JsonDocument.Parse(json))
                {
                    return (ReadString(document.RootElement, MessageTitleName), ReadString(document.RootElement, MessageBodyName));
                }
            case IDictionary data:
                return (data[MessageTitleName]?.ToString(), data[MessageBodyName]?.ToString());
            default:
                throw new ArgumentException($"A push notification's data can't be read from {payload.GetType()}.", nameof(payload));
        }
    }

    private static string? ReadString(JsonElement element, string name)
        => element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var value) ? value.ToString() : null;
}
