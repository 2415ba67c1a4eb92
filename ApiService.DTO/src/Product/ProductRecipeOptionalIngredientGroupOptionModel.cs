/*
 * One option in an optional ingredient group: ingredient ids and name, optional extra price,
 * exclusion state, display order, modifiers and swaps. IngredientPlu and IngredientProductId
 * serialize as IngredientPLU and IngredientProductID.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

public class ProductRecipeOptionalIngredientGroupOptionModel
{
	[Newtonsoft.Json.JsonProperty("IngredientPLU")]
    public long IngredientPlu { get; set; }

	[Newtonsoft.Json.JsonProperty("IngredientProductID")] 
    public long IngredientProductId { get; set; }

    public string IngredientName { get; set; }
    public decimal? ExtraPrice { get; set; }
    public ProductExclusionState ExclusionState { get; set; }
    public int DisplayIndex { get; set; }

    public IEnumerable<IngredientModifier> Modifiers { get; set; }
    public IEnumerable<IngredientSwap> Swaps { get; set; }
}
