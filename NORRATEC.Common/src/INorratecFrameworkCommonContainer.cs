using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Delivery;
using BusinessLogic.Services.Assignments;
using BusinessLogic.Services.Subjects;
using Flurl.Http.Configuration;
using ApiService.Core.Interfaces;
using NORRATEC.Core.PushNotifications;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Mvvm.Validation;
using NORRATEC.Services;
using NORRATEC.Services.Subjects;
using StrongInject;

namespace NORRATEC.Common;

/// <summary>
/// What a container that imports NorratecFrameworkCommonModule must build: every service the module
/// hands on to Microsoft DI.
/// </summary>
public interface INorratecFrameworkCommonContainer :
    IContainer<IStatusBarStyleManager>,
    IContainer<ShellViewModelCreatedSubject>,
    IContainer<PositionChangedSubject>,
    IContainer<LocationPermissionGrantedSubject>,
    IContainer<ApplicationLifecycleSubject>,
    IContainer<PushNotificationsInitializedSubject>,
    IContainer<BiometricAuthenticationFinishedSubject>,
    IContainer<OnlineOrderRefundSubject>,
    IContainer<IAppInstanceSettings>,
    IContainer<IFlurlClientFactory>,
    IContainer<UrlSemaphoreProvider>,
    IContainer<ImagesMemoryCache>,
    IContainer<IViewModelService>,
    IContainer<IAuthManager>,
    IContainer<IMemberBusinessLogic>,
    IContainer<IAddressProviderBusinessLogic>,
    IContainer<PasswordValidator>,
    IContainer<IClerkBusinessLogic>,
    IContainer<IImageCacheService>,
    IContainer<ITableOrderingLinkParser>,
    IContainer<IAuthBusinessLogic>,
    IContainer<OnlineOrderRefundAssignment>,
    IContainer<IFlurlClientCache>
{
}
