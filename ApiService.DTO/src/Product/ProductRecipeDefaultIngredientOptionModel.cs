/*
 * One option within a default ingredient group: a default flag, ingredient ids and name, optional
 * extra price, exclusion state, display order, modifiers and optional kilojoules.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

public class ProductRecipeDefaultIngredientOptionModel
{
    public bool IsDefault { get; set; }
	[Newtonsoft.Json.JsonProperty("IngredientPLU")]
    public long IngredientPlu { get; set; }
	[Newtonsoft.Json.JsonProperty("IngredientProductID")] 
    public long IngredientProductId { get; set; }
    public string IngredientName { get; set; }
    public decimal? ExtraPrice { get; set; }
    public ProductExclusionState ExclusionState { get; set; }
    public int DisplayIndex { get; set; }
    public IEnumerable<IngredientModifier> Modifiers { get; set; }
	/// <summary>
	/// Mapped to the JSON key Kilojules, not Kilojoules, so clients must send and read that exact
	/// key.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("Kilojules")]
    public decimal? Kilojoules { get; set; }
}
