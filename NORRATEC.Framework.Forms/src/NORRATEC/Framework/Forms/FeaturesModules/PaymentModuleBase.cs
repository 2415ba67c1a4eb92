/*
 * Holds the payment registrations shared by provider modules. Credit card and payment business
 * logic get no scope, while PaymentProviderRequirementsSubject is registered as its own type with
 * one instance per container.
 */
using BusinessLogic.Interfaces;
using BusinessLogic.Services;
using BusinessLogic.Services.Subjects;
using StrongInject;

namespace NORRATEC.Framework.Forms.FeaturesModules
{
    [Register(typeof(CreditCardBusinessLogic), typeof(ICreditCardBusinessLogic))]
    [Register(typeof(PaymentProviderRequirementsSubject), Scope.SingleInstance)]
    [Register(typeof(PaymentBusinessLogic), typeof(IPaymentBusinessLogic))]
    public abstract class PaymentModuleBase
    {
        /// <summary>
        /// The constructor is protected, so only derived provider modules can be created.
        /// </summary>
        protected PaymentModuleBase()
        {
        }
    }
}
