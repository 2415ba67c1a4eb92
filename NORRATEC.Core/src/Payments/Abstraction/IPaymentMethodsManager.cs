using ApiService.Core.Authentication;

namespace NORRATEC.Core.Payments.Abstraction;

/// <summary>
/// The member's saved cards kept on the device.
/// </summary>
public interface IPaymentMethodsManager
{
    Task<IEnumerable<PaymentData>> GetPaymentMethodsAsync();

    Task SetPaymentMethodToRecentlyUsedAsync(long cardId);

    Task ReplacePaymentMethodsWithAsync(IEnumerable<PaymentData> paymentMethods);

    Task AddPaymentMethodAsync(PaymentData paymentData);

    Task RemovePaymentMethodAsync(long id);

    void ClearPaymentMethods();
}
