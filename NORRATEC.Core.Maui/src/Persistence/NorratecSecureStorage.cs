/*
 * Wraps MAUI's static SecureStorage behind the SecureStorageBase contract. Each instance override
 * forwards to a public static Platform* method, which calls SecureStorage directly. Code that
 * holds an instance and code that calls the static helpers therefore read and write the same
 * platform store.
 */
using NORRATEC.Core.Auth;
using Microsoft.Maui.Storage;
using SecureStorage = Microsoft.Maui.Storage.SecureStorage;

namespace NORRATEC.Core.Maui.Persistence;

public class NorratecSecureStorage : SecureStorageBase
{
    public override async Task<string?> GetAsync(string key) =>
        await PlatformGetAsync(key);

    /// <inheritdoc/>
    public override async Task SetAsync(string key, string value) =>
        await PlatformSetAsync(key, value);

    /// <inheritdoc/>
    public override bool Remove(string key) =>
        PlatformRemove(key);

    public override void RemoveAll() =>
        PlatformRemoveAll();

    public static Task PlatformSetAsync(string key, string value) =>
        SecureStorage.SetAsync(key, value);

    public static Task<string?> PlatformGetAsync(string key) =>
        SecureStorage.GetAsync(key);

    /// <summary>
    /// Returns the SecureStorage result, which says whether the key was removed.
    /// </summary>
    public static bool PlatformRemove(string key) =>
        SecureStorage.Remove(key);

    public static void PlatformRemoveAll() =>
        SecureStorage.RemoveAll();
}
