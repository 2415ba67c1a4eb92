/*
 * Two flags describing what a payment provider needs: a billing address and a security code at
 * payment time.
 */
namespace BusinessLogic.Interfaces.Models
{
    public record PaymentProviderRequirements(bool IsBillingAddressRequired, bool IsSecureCodeOnPayRequired);
}
