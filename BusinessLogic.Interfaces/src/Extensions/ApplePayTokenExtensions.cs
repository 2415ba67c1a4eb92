using ApiService.DTO.CreditCard.ApplePay;
using NORRATEC.Interfaces.Models.PlatformPay;

namespace BusinessLogic.Interfaces.Extensions;

/// <summary>
/// Maps Apple Pay tokens both ways between the device-side models and the backend DTOs; ToDto and
/// ToNorratec must stay field-for-field mirrors so a token survives a round trip unchanged.
/// </summary>
public static class ApplePayTokenExtensions
{
    public static ApplePayToken ToDto(this NorratecApplePayToken norratecApplePayToken)
    {
        // PaymentData is dereferenced without a check, so a token with null PaymentData throws
        // NullReferenceException here.
        return new ApplePayToken(norratecApplePayToken.PaymentData.ToDto(), norratecApplePayToken.TransactionIdentifier);
    }

    /// <summary>
    /// Kept private so callers convert whole tokens; the payload fields are passed through as they
    /// are, not decoded or re-encoded.
    /// </summary>
    private static ApplePayPaymentData ToDto(this NorratecApplePayPaymentData norratecApplePayPaymentData)
    {
        return new ApplePayPaymentData
        {
            Data = norratecApplePayPaymentData.Data,
            Header = norratecApplePayPaymentData.Header.ToDto(),
            Signature = norratecApplePayPaymentData.Signature,
            Version = norratecApplePayPaymentData.Version
        };
    }

    /// <summary>
    /// A field added to the header on one side must be added here and in the matching ToNorratec, or it
    /// is silently dropped.
    /// </summary>
    private static ApplePayPaymentHeader ToDto(this NorratecApplePayPaymentHeader norratecApplePayPaymentHeader)
    {
        return new ApplePayPaymentHeader
        {
            ApplicationData = norratecApplePayPaymentHeader.ApplicationData,
            EphemeralPublicKey = norratecApplePayPaymentHeader.EphemeralPublicKey,
            PublicKeyHash = norratecApplePayPaymentHeader.PublicKeyHash,
            TransactionId = norratecApplePayPaymentHeader.TransactionId
        };
    }

    public static NorratecApplePayToken ToNorratec(this ApplePayToken applePayToken)
    {
        return new NorratecApplePayToken(applePayToken.PaymentData.ToNorratec(), applePayToken.TransactionIdentifier);
    }

    private static NorratecApplePayPaymentData ToNorratec(this ApplePayPaymentData applePayPaymentData)
    {
        return new NorratecApplePayPaymentData
        {
            Data = applePayPaymentData.Data,
            Header = applePayPaymentData.Header.ToNorratec(),
            Signature = applePayPaymentData.Signature,
            Version = applePayPaymentData.Version
        };
    }

    private static NorratecApplePayPaymentHeader ToNorratec(this ApplePayPaymentHeader applePayPaymentHeader)
    {
        return new NorratecApplePayPaymentHeader
        {
            ApplicationData = applePayPaymentHeader.ApplicationData,
            EphemeralPublicKey = applePayPaymentHeader.EphemeralPublicKey,
            PublicKeyHash = applePayPaymentHeader.PublicKeyHash,
            TransactionId = applePayPaymentHeader.TransactionId
        };
    }
}
