/*
 * Card object for the Windcave validation request body. Its attributes serialise the properties as
 * cardNumber, dateExpiryMonth, dateExpiryYear and cvc2, and the expiry parts stay strings.
 */
using Newtonsoft.Json;

namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;

public class WindcaveValidateCardModel
{
    [JsonProperty("cardNumber")]
    public string CardNumber { get; set; }

    [JsonProperty("dateExpiryMonth")]
    public string DateExpiryMonth { get; set; }

    [JsonProperty("dateExpiryYear")]
    public string DateExpiryYear { get; set; }

    [JsonProperty("cvc2")]
    public string Cvc2 { get; set; }
}
