/*
 * Unsaved card offered as a payment method. It keeps the token it is given, along with the display
 * number, card type, billing address and expiration date copied from the card model. Unlike the
 * saved card, it has no id and no selection flag.
 */
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;
using System;

namespace SolbeLio.CoreModule.Models.PaymentMethods;

public class SolbeLioTemporaryCreditCard : ISolbeLioPaymentMethod
{
    #region Properties

    public PaymentMethodType Type => PaymentMethodType.TemporaryCard;
    public string DisplayName { get; }
    public string Token { get; }
    public CreditCardType CardType { get; }
    public NorratecCardBillingAddress BillingAddress { get; }
    public DateTime ExpirationDate { get; }

    #endregion

    #region Constructors

    public SolbeLioTemporaryCreditCard(NorratecCardModel cardModel, string token)
    {
        Token = token;
        DisplayName = cardModel.DisplayCardNumber;
        CardType = cardModel.CreditCardType;
        BillingAddress = cardModel.BillingAddress;
        ExpirationDate = cardModel.ExpirationDate;
    }

    #endregion
}
