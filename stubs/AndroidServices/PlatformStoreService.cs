// Stand-in for the Android implementation of IPlatformStoreService (NORRATEC.Services.Maui's PlatformStoreService, the Play Store): no store on this machine; its latest version is the STORE_LATEST_VERSION setting, the store page opens through the launcher.
using NORRATEC.Interfaces;

namespace AndroidServices;

public class PlatformStoreService : IPlatformStoreService
{
    /// <summary>
    /// The environment variable that gives the version the store offers on this machine.
    /// </summary>
    public const string LatestVersionVariable = "STORE_LATEST_VERSION";

    /// <summary>
    /// Null (unknown), as the Android service answers when the store page gives no version, unless
    /// the setting names one.
    /// </summary>
    public async Task<Version> GetLatestStoreVersionAsync(string storeCountryIso2Code, CancellationToken cancellationToken)
    {
        // Android asks the store's page over the network: the answer never comes at once.
        await Task.Yield();

        return Version.TryParse(Environment.GetEnvironmentVariable(LatestVersionVariable), out var version) ? version : null!;
    }

    /// <summary>
    /// The web page of the app in the store, as Android opens it on a phone without the Play Store.
    /// </summary>
    public async Task OpenStoreAsync(string storeCountryIso2Code)
    {
        await Launcher.Default.OpenAsync(new Uri($"https://play.google.com/store/apps/details?id={AppInfo.Current.PackageName}"));
    }
}
