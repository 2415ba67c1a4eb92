/*
 * Wrapper for a text value read from the "text" field.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public class GoogleText
{
    [JsonProperty("text")]
    public string Text { get; set; }
}
