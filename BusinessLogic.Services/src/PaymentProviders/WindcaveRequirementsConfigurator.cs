/*
 * Publishes fixed Windcave payment requirements, with both flags false, each time Configure runs.
 * Unlike the CardConnect configurator, it reads no settings and holds no subscription.
 */
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;

namespace BusinessLogic.Services.PaymentProviders
{
    public sealed class WindcaveRequirementsConfigurator : IConfigurator
    {
        private readonly PaymentProviderRequirementsSubject _paymentProviderRequirementsSubject;

        /// <summary>
        /// Never assigned, so it keeps the default priority.
        /// </summary>
        public ConfigurationPriority Priority { get; }

        public WindcaveRequirementsConfigurator(PaymentProviderRequirementsSubject paymentProviderRequirementsSubject)
        {
            _paymentProviderRequirementsSubject = paymentProviderRequirementsSubject;
        }

        public void Configure()
        {
            _paymentProviderRequirementsSubject.OnNext(new PaymentProviderRequirements(false, false));
        }
    }
}
