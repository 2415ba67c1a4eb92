/*
 * Copies a PaymentData and replaces only the fields whose arguments are non-null. Because null
 * means "keep", this cannot clear CardNumber or ExpirationDate.
 */
using System;
using ApiService.Core.Authentication;

namespace ApiService.Core.Extensions
{
    public static class PaymentDataExtensions
    {
        public static PaymentData CopyWith(this PaymentData data, long? cardId = null, string cardNumber = null, int? cardType = null, DateTime? expirationDate = null, bool? recentlyUsed = null) => new(cardId ?? data.CardId,
            cardNumber ?? data.CardNumber,
            cardType ?? data.CardType, expirationDate ?? data.ExpirationDate, recentlyUsed ?? data.RecentlyUsed);
    }
}
