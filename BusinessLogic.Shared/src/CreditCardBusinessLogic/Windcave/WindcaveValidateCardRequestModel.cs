/*
 * Outer request body that nests the card under a JSON card property.
 */
using Newtonsoft.Json;

namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;

public class WindcaveValidateCardRequestModel
{
    [JsonProperty("card")]
    public WindcaveValidateCardModel Card { get; set; }
}
