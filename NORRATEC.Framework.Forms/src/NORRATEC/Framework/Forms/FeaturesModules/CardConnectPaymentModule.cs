/*
 * Declares a StrongInject module that binds the CardConnect services to IPaymentProviderService
 * and IConfigurator, built on the shared registrations in PaymentModuleBase.
 */
using BusinessLogic.Interfaces;
using BusinessLogic.Services.PaymentProviders;
using NORRATEC.Interfaces;
using StrongInject;

namespace NORRATEC.Framework.Forms.FeaturesModules
{
    [Register(typeof(CardConnectPaymentProviderService), typeof(IPaymentProviderService))]
    [Register(typeof(CardConnectRequirementsConfigurator), typeof(IConfigurator))]
    public class CardConnectPaymentModule : PaymentModuleBase
    {
    }
}
