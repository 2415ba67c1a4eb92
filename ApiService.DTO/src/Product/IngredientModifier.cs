/*
 * A named ingredient modifier with an optional extra price, JSON key ModifierID.
 */
namespace ApiService.DTO.Product;

public class IngredientModifier
{
	[Newtonsoft.Json.JsonProperty("ModifierID")]
    public long ModifierId { get; set; }
    public string ModifierName { get; set; }
    public decimal? ExtraPrice { get; set; }
}
