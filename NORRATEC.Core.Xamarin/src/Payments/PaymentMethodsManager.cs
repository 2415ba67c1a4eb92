/*
 * Keeps the device's saved payment methods as one JSON array under a single secure-storage key,
 * and lets callers read, add, remove, replace, clear and mark one as recently used. Every change
 * is a read-modify-write: GetPaymentMethodsAsync loads the current list, the method alters it in
 * memory, and ReplacePaymentMethodsWithAsync writes the whole list back. Each public method
 * catches every exception, logs it under its own method name and returns normally, so callers
 * never see storage or JSON failures.
 */
using ApiService.Core.Authentication;
using ApiService.Core.Extensions;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Logging.Abstractions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace NORRATEC.Core.Xamarin.Payments
{
    public class PaymentMethodsManager : IPaymentMethodsManager
    {
        /// <summary>
        /// Every method here reads or writes only this one entry, which holds the whole serialized
        /// list.
        /// </summary>
        private const string PaymentMethodsKey = "paymentMethods";

        private readonly ILogger _logger;

        public PaymentMethodsManager(ILogger logger)
        {
            _logger = logger;
        }

        public async Task<IEnumerable<PaymentData>> GetPaymentMethodsAsync()
        {
            try
            {
                var paymentMethodsJson = await SecureStorage.GetAsync(PaymentMethodsKey);

                // A missing or empty entry yields an empty sequence instead of null, so callers
                // can enumerate the result directly. Storage or deserialization errors end in the
                // catch and also yield an empty sequence.
                return string.IsNullOrEmpty(paymentMethodsJson)
                    ? Enumerable.Empty<PaymentData>()
                    : JsonConvert.DeserializeObject<IEnumerable<PaymentData>>(paymentMethodsJson);
            }
            catch (Exception exception)
            {
                _logger.Log(exception, method: nameof(GetPaymentMethodsAsync));
                return Enumerable.Empty<PaymentData>();
            }
        }

        public async Task SetPaymentMethodToRecentlyUsedAsync(long cardId)
        {
            try
            {
                var paymentMethods = (await GetPaymentMethodsAsync()).ToList();

                var paymentMethod = paymentMethods.FirstOrDefault(x => x.CardId == cardId);

                // A lookup that found nothing is recognized by a null card number, a null
                // expiration date and CardId 0, and storage is then left untouched.
                if (paymentMethod.CardNumber == null && paymentMethod.ExpirationDate == null && paymentMethod.CardId == 0)
                {
                    return;
                }

                var paymentToMarkAsLatestUsed = paymentMethod.CopyWith(isRecentlyUsed: true);

                // Every other entry is copied with the flag cleared, and all entries with this
                // CardId are replaced by one flagged copy appended last; e.g. cards 1, 2, 3 marked
                // for 2 are stored in the order 1, 3, 2 with only 2 flagged.
                var paymentMethodsWithLatestMarkedAsUsed = paymentMethods
                    .Where(x => x.CardId != cardId)
                    .Select(x => x.CopyWith(isRecentlyUsed: false)).Append(paymentToMarkAsLatestUsed)
                    .ToList();

                await ReplacePaymentMethodsWithAsync(paymentMethodsWithLatestMarkedAsUsed);
            }
            catch (Exception exception)
            {
                _logger.Log(exception, method: nameof(SetPaymentMethodToRecentlyUsedAsync));
            }
        }

        public async Task ReplacePaymentMethodsWithAsync(IEnumerable<PaymentData> paymentMethods)
        {
            try
            {
                // The old entry is removed before the new value is written, so if serialization or
                // the write fails the entry stays removed and the failure is only logged.
                SecureStorage.Remove(PaymentMethodsKey);
                var serializedData = JsonConvert.SerializeObject(paymentMethods);
                await SecureStorage.SetAsync(PaymentMethodsKey, serializedData);
            }
            catch (Exception exception)
            {
                _logger.Log(exception, method: nameof(ReplacePaymentMethodsWithAsync));
            }
        }

        public async Task AddPaymentMethodAsync(PaymentData paymentData)
        {
            try
            {
                var paymentMethod = (await GetPaymentMethodsAsync()).ToList();

                paymentMethod.Add(paymentData);

                await ReplacePaymentMethodsWithAsync(paymentMethod);
            }
            catch (Exception exception)
            {
                _logger.Log(exception, method: nameof(AddPaymentMethodAsync));
            }
        }

        public async Task RemovePaymentMethodAsync(long id)
        {
            try
            {
                var paymentMethod = (await GetPaymentMethodsAsync()).ToList();

                // Find returns the first entry with a matching CardId, so when several share the
                // id only that one is removed.
                var val = paymentMethod.Find(x => x.CardId == id);

                paymentMethod.Remove(val);

                await ReplacePaymentMethodsWithAsync(paymentMethod);
            }
            catch (Exception exception)
            {
                _logger.Log(exception, method: nameof(RemovePaymentMethodAsync));
            }
        }

        public void ClearPaymentMethods()
        {
            try
            {
                SecureStorage.Remove(PaymentMethodsKey);
            }
            catch (Exception exception)
            {
                _logger.Log(exception, method: nameof(ClearPaymentMethods));
            }
        }
    }
}
