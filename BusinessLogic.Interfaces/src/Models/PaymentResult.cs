namespace BusinessLogic.Interfaces.Models
{
    /// <summary>
    /// Outcome of a payment or top-up: true only once the payment is confirmed.
    /// </summary>
    public record PaymentResult(bool IsSuccess);
}
