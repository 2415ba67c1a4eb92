using BusinessLogic.Interfaces.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace BusinessLogic.Services.Subjects
{
    /// <summary>
    /// What the configured payment provider asks for (billing address, security code on pay), as
    /// its requirements configurator publishes it; null until then.
    /// </summary>
    public class PaymentProviderRequirementsSubject : MitarelBehaviorSubject<PaymentProviderRequirements>
    {
        public PaymentProviderRequirementsSubject() : base(null)
        {
        }
    }
}
