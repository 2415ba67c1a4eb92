/*
 * Saved credit card offered as a payment method, built either from API payment data or from a card
 * business model. Both paths fill the same fields. A missing expiration date becomes
 * DateTime.MinValue, and IsSelected is fixed at construction.
 */
using ApiService.Core.Authentication;
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using System;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models.PaymentMethods;

public class SolbeLioCreditCard : NotifyPropertyChanged, ISolbeLioPaymentMethod
{
    #region Properties

    public PaymentMethodType Type => PaymentMethodType.CreditCard;
    public long Id { get; }
    public string DisplayName { get; }
    public CreditCardType CardType { get; }
    public DateTime ExpiryDate { get; }
    public bool IsSelected { get; }

    /// <summary>
    /// Compares whole calendar dates in UTC, so a card whose expiry falls on day D counts as
    /// expired only from day D+1. A default minimum expiry is earlier than any current date, so
    /// such a card reads as expired.
    /// </summary>
    public bool IsExpired
    {
        get
        {
            var today = DateTime.UtcNow.Date;
            var expiryDate = ExpiryDate.ToUniversalTime().Date;

            return today > expiryDate;
        }
    }

    #endregion

    #region Constructors

    public SolbeLioCreditCard(PaymentData paymentData)
    {
        Id = paymentData.CardId;
        DisplayName = paymentData.CardNumber;
        // A plain cast, so a number with no matching member gives an unnamed enum value rather
        // than an error.
        CardType = (CreditCardType)paymentData.CardType;
        ExpiryDate = paymentData.ExpirationDate.GetValueOrDefault();
        IsSelected = paymentData.RecentlyUsed;
    }

    public SolbeLioCreditCard(CreditCardBusinessModel creditCardBusinessModel, bool recentlyUsed = false)
    {
        Id = creditCardBusinessModel.Id;
        DisplayName = creditCardBusinessModel.DisplayName;
        CardType = creditCardBusinessModel.CardType;
        ExpiryDate = creditCardBusinessModel.ExpirationDate.GetValueOrDefault();
        IsSelected = recentlyUsed;
    }

    #endregion
}
