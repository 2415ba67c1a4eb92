/*
 * The brand's application object: it hands its services and the brand's resource types to AppBase,
 * requests only the HTTP network stack feature, and sets up push notifications when the app
 * starts.
 */
using LorbeBex.Maui.BrandSpecificObjects;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Subjects;
using SolbeLio.Maui.CoreModule;

namespace LorbeBex.Maui;

public class App(IAsyncHelper asyncHelper, IConnectivityChangedSubject connectivityChangedSubject, INavigationService navigationService, IShellNavigationService shellNavigationService, ICacheService cacheService, IPushNotificationsHandler pushNotificationsHandler, IMitarelLogger logger, ApplicationLifecycleSubject applicationLifecycleSubject) : AppBase<BrandTextResources, BrandPngPaths, BrandSvgPaths, BrandAnimationPaths, BrandImageLottiePaths, BrandExternalUrlResources, BrandStyles, BrandColors, BrandAudioPaths>(asyncHelper, connectivityChangedSubject, navigationService, shellNavigationService, cacheService, pushNotificationsHandler, logger, applicationLifecycleSubject)
{
    /// <summary>
    /// A collection expression with a single element, so any feature not listed here is not
    /// requested.
    /// </summary>
    protected override IEnumerable<Feature> RequestedFeatures { get; } = [Feature.HTTP_NETWORK_STACK];

    protected override void OnStart()
    {
        base.OnStart();

        // Runs after base.OnStart, so push notifications are set up only once the base class's own
        // start-up steps have run.
        InitializePushNotifications();
    }
}
