using NORRATEC.Interfaces;
using NORRATEC.Maui;
using NORRATEC.Maui.FeaturesModules;
using StrongInject;
using SolbeLio.CoreModule.Handlers;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Services;
using MITAREL.PersistentStorage;

namespace SolbeLio.Maui.CoreModule.Modules.IContainers;

/// <summary>
/// What a container that imports NorratecDependenciesModule must build: every service the module hands on to
/// Microsoft DI in its RegisterServices.
/// </summary>
public interface INorratecDependenciesContainer :
    IContainer<global::ApiService.Core.Interfaces.ISessionService>,
    IContainer<global::MITAREL.Common.Abstractions.Interfaces.IMitarelInternetConnectionHelper>,
    IContainer<IFacebookSettingsProvider>,
    IContainer<ICreditCardSecureHandler>
{
}
