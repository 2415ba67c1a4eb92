/*
 * Builds a compile-time dependency-injection module with StrongInject attributes, then copies its
 * services into a Microsoft.Extensions.DependencyInjection service collection. The class
 * attributes declare the concrete types, the interfaces they are exposed as, and three further
 * modules whose registrations are pulled in. RegisterServices adds each shared service to the
 * collection with a factory that resolves it from the generated INorratecFrameworkCommonContainer,
 * so both containers hand out objects built by StrongInject. A type forwarded here must be
 * registered in the attributes or in an imported module, or the generated container cannot supply
 * it.
 */
using ApiService.Core;
using ApiService.Services;
using Flurl.Http.Configuration;
using NORRATEC.Core.PushNotifications;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Services;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Services;
using NORRATEC.Services.Subjects;
using MITAREL.Common;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using NORRATEC.Core.Auth;
using BusinessLogic.Services.Assignments;
using BusinessLogic.Services.Subjects;
using BusinessLogic.Services.Delivery;
using Microsoft.Extensions.DependencyInjection;
using ApiService.Core.Interfaces;
using BusinessLogic.Services;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using MITAREL.PersistentStorage.Abstractions;
using NORRATEC.Mvvm.Validation;
using NORRATEC.Interfaces.Models;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Delivery;

namespace NORRATEC.Common;

// Registrations with Scope.SingleInstance share one object per container, and those without a
// scope use StrongInject's default of a new instance per resolution. The module also registers
// itself as IMicrosoftDIConfigurator, so code holding the container can obtain it and call
// RegisterServices.
[RegisterModule(typeof(MitarelCommonModule))]
[RegisterModule(typeof(ApiServicesModule))]
[RegisterModule(typeof(ApiServiceCoreModule))]
[Register(typeof(NorratecFrameworkCommonModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
[Register(typeof(StatusBarStyleManager), Scope.SingleInstance, typeof(IStatusBarStyleManager))]
[Register(typeof(ShellViewModelCreatedSubject), Scope.SingleInstance)]
[Register(typeof(PositionChangedSubject), Scope.SingleInstance)]
[Register(typeof(LocationPermissionGrantedSubject), Scope.SingleInstance)]
[Register(typeof(OnlineOrderRefundSubject), Scope.SingleInstance)]
[Register(typeof(ApplicationLifecycleSubject), Scope.SingleInstance)]
[Register(typeof(PushNotificationsInitializedSubject), Scope.SingleInstance)]
[Register(typeof(BiometricAuthenticationFinishedSubject), Scope.SingleInstance)]
[Register(typeof(AppInstanceSettings), Scope.SingleInstance, typeof(IAppInstanceSettings))]
[Register(typeof(UrlSemaphoreProvider), Scope.SingleInstance)]
[Register(typeof(ImagesMemoryCache), Scope.SingleInstance)]
[Register(typeof(ViewModelService), Scope.SingleInstance, typeof(IViewModelService))]
[Register(typeof(AuthManager), Scope.SingleInstance, typeof(IAuthManager))]
[Register(typeof(MemberBusinessLogic), typeof(IMemberBusinessLogic))]
[Register(typeof(AddressProviderBusinessLogic), typeof(IAddressProviderBusinessLogic))]
[Register(typeof(PasswordValidator))]
[Register(typeof(ClerkBusinessLogic), typeof(IClerkBusinessLogic))]
[Register(typeof(ImageCacheService), typeof(IImageCacheService), typeof(IClearCache))]
[Register(typeof(TableOrderingLinkParser), typeof(ITableOrderingLinkParser))]
[Register(typeof(AuthBusinessLogic), typeof(IAuthBusinessLogic))]
[Register(typeof(OnlineOrderRefundAssignment))]
public class NorratecFrameworkCommonModule : MicrosoftDIConfigurator<INorratecFrameworkCommonContainer>
{
    // Exposes Flurl's process-wide client cache as the IFlurlClientCache instance, so injected
    // consumers use the same cache as static FlurlHttp calls.
    [Instance(Options.Default)]
    public static IFlurlClientCache FlurlClientCacheInstance => Flurl.Http.FlurlHttp.Clients;

    // The container argument must be the one generated for this module, since every factory added
    // below resolves from it.
    public override void RegisterServices(IServiceCollection services, INorratecFrameworkCommonContainer container)
    {
        // SingleInstance registrations are added as singletons. Interfaces are forwarded where the
        // attributes registered one, and the subjects are forwarded by their concrete type,
        // matching the attributes.
        services.AddSingletonServiceUsingContainer<IStatusBarStyleManager>(container);
        services.AddSingletonServiceUsingContainer<ShellViewModelCreatedSubject>(container);
        services.AddSingletonServiceUsingContainer<PositionChangedSubject>(container);
        services.AddSingletonServiceUsingContainer<LocationPermissionGrantedSubject>(container);
        services.AddSingletonServiceUsingContainer<ApplicationLifecycleSubject>(container);
        services.AddSingletonServiceUsingContainer<PushNotificationsInitializedSubject>(container);
        services.AddSingletonServiceUsingContainer<BiometricAuthenticationFinishedSubject>(container);
        services.AddSingletonServiceUsingContainer<OnlineOrderRefundSubject>(container);
        services.AddSingletonServiceUsingContainer<IAppInstanceSettings>(container);
        services.AddSingletonServiceUsingContainer<IFlurlClientFactory>(container);
        services.AddSingletonServiceUsingContainer<UrlSemaphoreProvider>(container);
        services.AddSingletonServiceUsingContainer<ImagesMemoryCache>(container);
        services.AddSingletonServiceUsingContainer<IViewModelService>(container);
        services.AddSingletonServiceUsingContainer<IAuthManager>(container);
        // Each resolution through the service collection asks the container again, so these
        // default-scoped registrations produce a new object every time.
        services.AddTransientServiceUsingContainer<IMemberBusinessLogic>(container);
        services.AddTransientServiceUsingContainer<IAddressProviderBusinessLogic>(container);
        services.AddTransientServiceUsingContainer<PasswordValidator>(container);
        services.AddTransientServiceUsingContainer<IClerkBusinessLogic>(container);
        // ImageCacheService is also registered as IClearCache above, but only its
        // IImageCacheService view is added to the service collection.
        services.AddTransientServiceUsingContainer<IImageCacheService>(container);
        services.AddTransientServiceUsingContainer<ITableOrderingLinkParser>(container);
        services.AddTransientServiceUsingContainer<IAuthBusinessLogic>(container);
        services.AddTransientServiceUsingContainer<OnlineOrderRefundAssignment>(container);
        // The cache is added as transient, yet the instance property above returns
        // FlurlHttp.Clients, so each consumer receives the global cache.
        services.AddTransientServiceUsingContainer<IFlurlClientCache>(container);
    }
}
