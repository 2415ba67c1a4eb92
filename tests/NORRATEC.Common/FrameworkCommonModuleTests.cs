/*
 * Checks that NorratecFrameworkCommonModule can be built in a StrongInject container and
 * registered into Microsoft DI. The container's singletons reach Microsoft DI as the same objects,
 * while its transients come out new on each request. The container type is a partial class, so
 * StrongInject fills in its resolution code at build time from the registered modules and the
 * [Instance] fields.
 */
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Logging.Abstractions.Interfaces;
using MITAREL.PersistentStorage;
using NORRATEC.Common;
using NORRATEC.Core.Auth;
using ISecureStorage = NORRATEC.Core.Auth.ISecureStorage;
using NORRATEC.Core.PushNotifications;
using NORRATEC.Mvvm.Interfaces;
using StrongInject;

namespace Tests.NORRATEC.Common;

/// <summary>
/// A container built as the brand containers are: the module, the persistent storage module and
/// the services that the platform and the brand give (here never called). StrongInject checks at
/// build time that everything the module forwards can be built.
/// </summary>
[RegisterModule(typeof(NorratecFrameworkCommonModule))]
[RegisterModule(typeof(MitarelPersistentStorageModule))]
public partial class FrameworkCommonContainer : INorratecFrameworkCommonContainer
{
    /// <summary>
    /// Each [Instance] field registers its value for its interface. Every value here is null.
    /// </summary>
    [Instance] private readonly ISecureStorage _secureStorage = null!;
    [Instance] private readonly IAppAuthModel _appAuthModel = null!;
    [Instance] private readonly IMitarelInternetConnectionHelper _internetConnectionHelper = null!;
    [Instance] private readonly IForcedLoggingConfig _forcedLoggingConfig = null!;
    [Instance] private readonly INativeMessageHandlerProvider _nativeMessageHandlerProvider = null!;
    [Instance] private readonly ISessionService _sessionService = null!;
    [Instance] private readonly IStatusBarService _statusBarService = null!;
}

public class FrameworkCommonModuleTests
{
    [Fact]
    public void Microsoft_DI_gets_the_container_singletons_and_new_transients()
    {
        var container = new FrameworkCommonContainer();
        var services = new ServiceCollection();
        // RegisterServices takes the container, so that Microsoft DI resolves through it.
        new NorratecFrameworkCommonModule().RegisterServices(services, container);
        using var provider = services.BuildServiceProvider();

        var subject = provider.GetRequiredService<PushNotificationsInitializedSubject>();
        // StrongInject's Resolve returns an owned wrapper. Its Value is the very object Microsoft
        // DI handed out, so the singleton is shared.
        Assert.Same(((IContainer<PushNotificationsInitializedSubject>)container).Resolve().Value, subject);
        Assert.Same(subject, provider.GetRequiredService<PushNotificationsInitializedSubject>());
        Assert.IsType<TableOrderingLinkParser>(provider.GetRequiredService<ITableOrderingLinkParser>());
        // The parser is transient: each request gives a new instance.
        Assert.NotSame(provider.GetRequiredService<ITableOrderingLinkParser>(), provider.GetRequiredService<ITableOrderingLinkParser>());
    }
}
