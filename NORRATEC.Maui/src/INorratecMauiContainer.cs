using NORRATEC.Common;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using StrongInject;

namespace NORRATEC.Maui;

/// <summary>
/// What a container that imports NorratecMauiModule must build: the services the module hands on
/// to Microsoft DI, and those the MAUI base takes from the container itself (configurators and
/// background workers it starts, the services the shell, pages and popups ask for).
/// </summary>
public interface INorratecMauiContainer :
    INorratecFrameworkCommonContainer,
    IContainer<IMitarelServiceContainer>,
    IContainer<IAsyncHelper>,
    IContainer<IMitarelLogger>,
    IContainer<IConnectivityChangedSubject>,
    IContainer<INavigationService>,
    IContainer<IShellNavigationService>,
    IContainer<ICacheService>,
    IContainer<IPushNotificationsHandler>,
    IContainer<IMitarelDispatcher>,
    IContainer<IDeviceSpecificService>,
    IContainer<INavigationFlowSubject>,
    IContainer<IPageResolver>,
    IContainer<IPopupService>,
    IContainer<IMicrosoftDIConfigurator[]>,
    IContainer<IConfigurator[]>,
    IContainer<IAsyncConfigurator[]>,
    IContainer<IBackgroundWorker[]>
{
}
