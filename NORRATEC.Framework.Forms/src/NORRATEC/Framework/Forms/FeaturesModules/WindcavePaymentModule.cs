/*
 * Declares a StrongInject module that binds the Windcave services to IPaymentProviderService and
 * IConfigurator, built on the shared registrations in PaymentModuleBase.
 */
using BusinessLogic.Interfaces;
using BusinessLogic.Services.PaymentProviders;
using NORRATEC.Interfaces;
using StrongInject;

namespace NORRATEC.Framework.Forms.FeaturesModules
{
    [Register(typeof(WindcavePaymentProviderService), typeof(IPaymentProviderService))]
    [Register(typeof(WindcaveRequirementsConfigurator), typeof(IConfigurator))]
    public class WindcavePaymentModule : PaymentModuleBase
    {
    }
}
