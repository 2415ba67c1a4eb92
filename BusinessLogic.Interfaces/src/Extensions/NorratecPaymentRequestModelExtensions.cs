/*
 * Builds the API ExecutePaymentModel from a NorratecPaymentRequestModel, converting the wallet
 * tokens and billing address through their own ToDto extensions and passing the other fields
 * through unchanged.
 */
using ApiService.DTO;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.ApplePay;
using ApiService.DTO.CreditCard.GooglePay;
using BusinessLogic.Interfaces.Models;

using MITAREL.Agnostics.Abstractions.Helpers;

namespace BusinessLogic.Interfaces.Extensions
{
    public static class NorratecPaymentRequestModelExtensions
    {
        public static ExecutePaymentModel ToDtoExecutePaymentModel(this NorratecPaymentRequestModel norratecModel)
        {
            return new ExecutePaymentModel
            {
                Amount = norratecModel.Amount,
                ApplePayToken = norratecModel.ApplePayToken?.ToDto(),
                GooglePayToken = norratecModel.GooglePayToken?.ToDto(),
                BillingAddress = norratecModel.BillingAddress?.ToDto(),
                Token = norratecModel.Token,
                ExpirationDate = norratecModel.ExpirationDate,
                PaymentAccountId = norratecModel.PaymentAccountId,
                CardData = new EncryptedCardData 
                { 
                    EncryptedSecurityCode = norratecModel.SecurityCode is null
                        ? null
                        : EncryptionHelper.Encode(norratecModel.SecurityCode)
                }
            };
        }
    }
}
