/*
 * Publishes the Windcave payment provider requirements by pushing a PaymentProviderRequirements
 * value with both flags false into the shared requirements subject when Configure runs.
 */
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace BusinessLogic.Services.PaymentProviders.Windcave;

public sealed class WindcaveRequirementsConfigurator : IConfigurator
{
    private readonly PaymentProviderRequirementsSubject _paymentProviderRequirementsSubject;

    public WindcaveRequirementsConfigurator(PaymentProviderRequirementsSubject paymentProviderRequirementsSubject)
    {
        _paymentProviderRequirementsSubject = paymentProviderRequirementsSubject;
    }

    public void Configure()
    {
        // Subscribers to the subject receive this value as the latest requirements.
        _paymentProviderRequirementsSubject.OnNext(new PaymentProviderRequirements(false, false));
    }
}
