/*
 * Wraps a GoogleCircle under the JSON "circle" key; Circle stays null if that key is absent.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public record GoogleLocationArea
{
    [JsonProperty("circle")] public GoogleCircle Circle { get; set; } = null!;
}
