/*
 * Read-only value describing a stored payment card: its id, number, numeric type, optional expiry
 * and a recently-used flag.
 */
using System;

namespace ApiService.Core.Authentication
{
    public readonly struct PaymentData
    {
        public long CardId { get; }
        public string CardNumber { get; }
        public int CardType { get; }
        public DateTime? ExpirationDate { get; }
        public bool RecentlyUsed { get; }

        /// <summary>
        /// The expiry defaults to null and recentlyUsed to false, so callers need only pass the id,
        /// number and type.
        /// </summary>
        public PaymentData(
            long cardId,
            string cardNumber,
            int cardType,
            DateTime? expirationDate = null,
            bool recentlyUsed = false)
        {
            CardId = cardId;
            CardNumber = cardNumber;
            CardType = cardType;
            ExpirationDate = expirationDate;
            RecentlyUsed = recentlyUsed;
        }
    }
}
