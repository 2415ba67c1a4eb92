/*
 * Immutable request to charge an account for an online order, built once through its constructor.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    /// <summary>
    /// As a readonly struct, its default value has Amount 0, OnlineOrderId 0, the flag false and
    /// provider TASK, which is value 0.
    /// </summary>
    public readonly struct AccountChargeRequest
    {
        public decimal Amount { get; }
        public long OnlineOrderId { get; }
        public bool SetOrderAsValidatedOnSuccess { get; }
        public AccountProviderType AccountProvider { get; }

        public AccountChargeRequest(decimal amount, long onlineOrderId, bool setOrderAsValidatedOnSuccess, AccountProviderType accountProvider)
        {
            Amount = amount;
            OnlineOrderId = onlineOrderId;
            SetOrderAsValidatedOnSuccess = setOrderAsValidatedOnSuccess;
            AccountProvider = accountProvider;
        }
    }
}
