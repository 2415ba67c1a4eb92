/*
 * Keeps a single PIN in SecureStorage under a fixed key and reports whether it is set. Every read
 * first moves any value still held in Preferences under the same key into SecureStorage, then
 * removes it from Preferences. Both properties and both methods therefore see the moved value. The
 * async storage calls are waited on synchronously.
 */
using SolbeLio.CoreModule.Interfaces.Services;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace SolbeLio.Maui.CoreModule.Services;

public class SolbeLioAccountChargeService(IMitarelLogger logger) : ISolbeLioAccountChargeService
{
    /// <summary>
    /// The same key name, "PinKey", is used in both Preferences and SecureStorage.
    /// </summary>
    const string PinKey = nameof(PinKey);

    public bool IsPinSet => ReadPin() is not null;

    /// <summary>
    /// Returns an empty string when no PIN is stored.
    /// </summary>
    public string Pin => ReadPin() ?? string.Empty;

    static string? ReadPin()
    {
        MoveStoredPinFromPreferences();
        return Microsoft.Maui.Storage.SecureStorage.Default.GetAsync(PinKey).GetAwaiter().GetResult();
    }

    static void MoveStoredPinFromPreferences()
    {
        if (!Microsoft.Maui.Storage.Preferences.ContainsKey(PinKey))
            return;

        var storedPin = Microsoft.Maui.Storage.Preferences.Get(PinKey, string.Empty);
        Microsoft.Maui.Storage.SecureStorage.Default.SetAsync(PinKey, storedPin).GetAwaiter().GetResult();
        Microsoft.Maui.Storage.Preferences.Remove(PinKey);
    }

    public bool TrySetPin(string pin)
    {
        try
        {
            // An existing PIN is never overwritten and false is returned, so RemovePin must be
            // called before a new PIN can be set.
            if (IsPinSet is true)
                return false;

            Microsoft.Maui.Storage.SecureStorage.Default.SetAsync(PinKey, pin).GetAwaiter().GetResult();
            return true;
        }
        catch (Exception e)
        {
            // Storage errors are logged and reported as false instead of being thrown.
            logger.Error(e);
            return false;
        }
    }

    public void RemovePin()
    {
        try
        {
            if (IsPinSet is true)
                Microsoft.Maui.Storage.SecureStorage.Default.Remove(PinKey);
        }
        catch (Exception e)
        {
            logger.Error(e);
        }
    }
}
