/*
 * Deserialised Windcave transaction reply, holding the JSON id and its links, each read as a
 * WindcaveLink.
 */
using Newtonsoft.Json;

namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;

public class WindcaveTransactionResponse
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("links")]
    public IEnumerable<WindcaveLink> Links { get; set; }
}
