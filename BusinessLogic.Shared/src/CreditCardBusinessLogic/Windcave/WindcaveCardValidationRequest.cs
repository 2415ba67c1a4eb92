/*
 * Immutable input for a Windcave card validation, holding location, payment account, amount, CVV
 * and error callback URL, all fixed by the constructor. A default instance has null strings, zero
 * amount and no location.
 */
namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;

public readonly struct WindcaveCardValidationRequest
{
    public int? LocationNo { get; }
    public long PaymentAccountId { get; }
    public decimal Amount { get; }
    public string Cvv { get; }
    public string ErrorCallbackUrl { get; }

    public WindcaveCardValidationRequest(
        int? locationNo,
        long paymentAccountId,
        decimal amount,
        string cvv,
        string errorCallbackUrl
    )
    {
        LocationNo = locationNo;
        PaymentAccountId = paymentAccountId;
        Amount = amount;
        Cvv = cvv;
        ErrorCallbackUrl = errorCallbackUrl;
    }
}
