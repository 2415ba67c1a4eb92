/*
 * Keeps the user's saved payment cards as a single JSON array under one secure-storage key. Each
 * change reads the whole list, edits it in memory and writes the whole list back through
 * ReplacePaymentMethodsWithAsync. Every public method catches any exception and logs it, so
 * callers never see a failure. A failed read returns an empty list, and a failed write leaves no
 * other sign.
 */
using ApiService.Core.Authentication;
using ApiService.Core.Extensions;
using NORRATEC.Core.Payments.Abstraction;
using MITAREL.Agnostics.Abstractions.Interfaces;
using NORRATEC.Interfaces;
using INorratecSecureStorage = NORRATEC.Core.Auth.ISecureStorage;
using Newtonsoft.Json;

namespace NORRATEC.Core.Maui.Payments;

public class PaymentMethodsManager : IPaymentMethodsManager
{
    private const string PaymentMethodsKey = "paymentMethods";

    private readonly IMitarelLogger _logger;
    private readonly INorratecSecureStorage _norratecSecureStorage;

    public PaymentMethodsManager(IMitarelLogger logger, INorratecSecureStorage norratecSecureStorage)
    {
        _logger = logger;
        _norratecSecureStorage = norratecSecureStorage;
    }

    public async Task<IEnumerable<PaymentData>> GetPaymentMethodsAsync()
    {
        try
        {
            var paymentMethodsString = await _norratecSecureStorage.GetAsync(PaymentMethodsKey);
            // A missing or empty stored value counts as having no cards.
            if (string.IsNullOrEmpty(paymentMethodsString))
                return Enumerable.Empty<PaymentData>();

            var paymentMethods = JsonConvert.DeserializeObject<IEnumerable<PaymentData>>(paymentMethodsString);
            return paymentMethods!;
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
            return Enumerable.Empty<PaymentData>();
        }
    }

    public async Task SetPaymentMethodToRecentlyUsedAsync(long cardId)
    {
        try
        {
            var paymentMethods = (await GetPaymentMethodsAsync()).ToList();
            var metodaDoWpisania = paymentMethods.FirstOrDefault(x => x.CardId == cardId);
            // A match with null CardNumber, null ExpirationDate and CardId 0 counts as no card,
            // and the method returns without writing anything.
            if (metodaDoWpisania.CardNumber == null && metodaDoWpisania.ExpirationDate == null && metodaDoWpisania.CardId == 0)
                return;

            var updatedPaymentData = metodaDoWpisania.CopyWith(recentlyUsed: true);

            // The chosen card moves to the end and is the only one marked as recently used.
            // Example: cards 1, 2 and 3 with cardId 2 are stored as 1 (false), 3 (false), 2
            // (true).
            var updatedPaymentMethods = paymentMethods
                .Where(x => x.CardId != cardId)
                .Select(x => x.CopyWith(recentlyUsed: false))
                .Append(updatedPaymentData)
                .ToList();

            await ReplacePaymentMethodsWithAsync(updatedPaymentMethods);
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    public async Task ReplacePaymentMethodsWithAsync(IEnumerable<PaymentData> paymentMethods)
    {
        try
        {
            // The key is removed before the new value is written. If serialization or SetAsync
            // then throws, the key stays removed and the error is only logged.
            _norratecSecureStorage.Remove(PaymentMethodsKey);
            var serializedPaymentMethods = JsonConvert.SerializeObject(paymentMethods);
            await _norratecSecureStorage.SetAsync(PaymentMethodsKey, serializedPaymentMethods);
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    public async Task AddPaymentMethodAsync(PaymentData paymentData)
    {
        try
        {
            var paymentMethods = (await GetPaymentMethodsAsync()).ToList();
            // The new card is not checked against existing CardIds, so a card with an id already
            // in the list is stored next to the first one.
            paymentMethods.Add(paymentData);
            await ReplacePaymentMethodsWithAsync(paymentMethods);
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    public async Task RemovePaymentMethodAsync(long id)
    {
        try
        {
            var paymentMethods = (await GetPaymentMethodsAsync()).ToList();
            // Only the first card with the matching CardId is removed. The list is then written
            // back, whether or not anything was removed.
            var paymentMethodToRemove = paymentMethods.Find(x => x.CardId == id);
            paymentMethods.Remove(paymentMethodToRemove);
            await ReplacePaymentMethodsWithAsync(paymentMethods);
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }

    public void ClearPaymentMethods()
    {
        try
        {
            _norratecSecureStorage.Remove(PaymentMethodsKey);
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }
}
