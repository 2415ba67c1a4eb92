/*
 * Maps one JSON link object, reading href into Url and rel into Rel.
 */
using Newtonsoft.Json;

namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;

public class WindcaveLink
{
    [JsonProperty("href")]
    public string Url { get; set; }

    [JsonProperty("rel")]
    public string Rel { get; set; }
}
