// Stand-in for Mopups: the builder hook that makes the popup navigation available.
using Microsoft.Extensions.DependencyInjection;
using Mopups.Interfaces;
using Mopups.Services;

namespace Mopups.Hosting;

public static class AppHostBuilderExtensions
{
    /// <summary>
    /// Registers MopupService.Instance as the app's IPopupNavigation. (The real package also adds
    /// the platform handlers that draw popups; here the phone stand-in reads PopupStack instead.)
    /// </summary>
    public static MauiAppBuilder ConfigureMopups(this MauiAppBuilder builder)
    {
        builder.Services.AddSingleton(MopupService.Instance);
        return builder;
    }
}
