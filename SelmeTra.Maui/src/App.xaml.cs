/*
 * Binds the shared application base to this brand: the constructor takes its services as
 * primary-constructor parameters and passes them straight to AppBase, and the generic arguments
 * pick the brand text, image, animation, URL, style, color and audio types from
 * BrandSpecificObjects.
 */
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Subjects;
using System.Diagnostics.CodeAnalysis;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using SelmeTra.Maui.BrandSpecificObjects;

namespace SelmeTra.Maui;

/// <summary>
/// Each constructor parameter goes to the base constructor in the same order, and App keeps no
/// fields of its own, so a new dependency has to be added to both parameter lists.
/// </summary>
[SuppressMessage("Design", "CA1063:Implement IDisposable Correctly", Justification = $"The parent class does implement IDisposable correctly.")]
public class App(IAsyncHelper asyncHelper, IConnectivityChangedSubject connectivityChangedSubject, INavigationService navigationService, IShellNavigationService shellNavigationService, ICacheService cacheService, IPushNotificationsHandler pushNotificationsHandler, IMitarelLogger logger, ApplicationLifecycleSubject applicationLifecycleSubject) : AppBase<BrandTextResources, BrandPngPaths, BrandSvgPaths, BrandAnimationPaths, BrandImageLottiePaths, BrandExternalUrlResources, BrandStyles, BrandColors, BrandAudioPaths>(asyncHelper, connectivityChangedSubject, navigationService, shellNavigationService, cacheService, pushNotificationsHandler, logger, applicationLifecycleSubject)
{
    /// <summary>
    /// Built once per instance as a one-element collection, so AppleLogin is the only feature this
    /// override reports.
    /// </summary>
    protected override IEnumerable<Feature> RequestedFeatures { get; } = [Feature.AppleLogin];
}
