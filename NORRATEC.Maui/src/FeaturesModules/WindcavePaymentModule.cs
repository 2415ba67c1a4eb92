using BusinessLogic.Interfaces;
using BusinessLogic.Services.PaymentProviders.Windcave;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using StrongInject;

namespace NORRATEC.Maui.FeaturesModules;

/// <summary>
/// The container resolves IPaymentProviderService and IConfigurator to the Windcave types here.
/// A container includes only one payment module.
/// </summary>
[Register(typeof(WindcavePaymentProviderService), typeof(IPaymentProviderService))]
[Register(typeof(WindcaveRequirementsConfigurator), typeof(IConfigurator))]
public class WindcavePaymentModule : PaymentModuleBase
{
}
