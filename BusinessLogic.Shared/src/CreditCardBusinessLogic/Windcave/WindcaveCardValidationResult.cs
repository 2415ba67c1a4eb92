/*
 * Immutable result of a Windcave card validation, carrying only the transaction id string.
 */
namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;

public readonly struct WindcaveCardValidationResult
{
    public string TransactionId { get; }

    public WindcaveCardValidationResult(string transactionId)
    {
        TransactionId = transactionId;
    }
}
