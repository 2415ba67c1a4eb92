namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// An Apple Pay payment token: the payment data and the wallet's transaction identifier.
/// </summary>
public readonly struct NorratecApplePayToken
{
    public NorratecApplePayToken(NorratecApplePayPaymentData paymentData, string transactionIdentifier)
    {
        PaymentData = paymentData;
        TransactionIdentifier = transactionIdentifier;
    }

    public NorratecApplePayPaymentData PaymentData { get; }

    public string TransactionIdentifier { get; }
}
