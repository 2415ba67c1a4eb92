/*
 * Holds a JSON circle object made of a center location and a numeric radius.
 */
using Newtonsoft.Json;

namespace SolbeLio.StoresModule.Models.Google.DTO.Places;

public record GoogleCircle
{
    [JsonProperty("center")] public GoogleLocation Center { get; set; } = null!;

    [JsonProperty("radius")] public double Radius { get; set; }
}
