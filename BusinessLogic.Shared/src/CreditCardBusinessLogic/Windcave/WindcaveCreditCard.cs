/*
 * Immutable card details kept as four strings (number, expiry month, expiry year and CVC), set
 * only through the constructor, so values such as leading zeros are kept as passed.
 */
namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;

public readonly struct WindcaveCreditCard
{
    public string Number { get; }
    public string ExpiryMonth { get; }
    public string ExpiryYear { get; }
    public string Cvc { get; }

    public WindcaveCreditCard(string number, string expiryMonth, string expiryYear, string cvc)
    {
        Number = number;
        ExpiryMonth = expiryMonth;
        ExpiryYear = expiryYear;
        Cvc = cvc;
    }
}
