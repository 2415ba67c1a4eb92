/*
 * Describes a Windcave purchase session request as two readonly structs: an inner session with
 * payment account and amount, and an outer request that adds an optional location number.
 */
namespace ApiService.DTO.CreditCard.Windcave
{
    public readonly struct WindcavePurchaseSession
    {
        public long PaymentAccountId { get; }
        public decimal Amount { get; }

        public WindcavePurchaseSession(long paymentAccountId, decimal amount)
        {
            PaymentAccountId = paymentAccountId;
            Amount = amount;
        }
    }

    public readonly struct WindcavePurchaseSessionRequest
    {
        public System.Nullable<int> LocationNo { get; }
        public ApiService.DTO.CreditCard.Windcave.WindcavePurchaseSession PurchaseSession { get; }

        public WindcavePurchaseSessionRequest(System.Nullable<int> locationNo, long paymentAccountId, decimal amount)
        {
            LocationNo = locationNo;
            PurchaseSession = new ApiService.DTO.CreditCard.Windcave.WindcavePurchaseSession(paymentAccountId, amount);
        }

        /// <summary>
        /// With only a location, the session stays at its default, so PaymentAccountId and Amount
        /// both read as zero and cannot be told apart from an explicit zero-amount session for
        /// account zero.
        /// </summary>
        public WindcavePurchaseSessionRequest(System.Nullable<int> locationNo)
        {
            LocationNo = locationNo;
            PurchaseSession = default(ApiService.DTO.CreditCard.Windcave.WindcavePurchaseSession);
        }
    }
}
