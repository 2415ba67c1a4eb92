/*
 * A product that can stand in for an ingredient, with its own name, optional extra price,
 * modifiers, exclusion state, display order and points cost.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using Newtonsoft.Json;

namespace ApiService.DTO.Product;

public class IngredientSwap
{
	/// <summary>
	/// NewPlu and NewProductId use the JSON keys NewPLU and NewProductID when Newtonsoft.Json
	/// serializes this type.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("NewPLU")]
    public long NewPlu { get; set; }
	[Newtonsoft.Json.JsonProperty("NewProductID")] 
    public long NewProductId { get; set; }
    public string Name { get; set; }
    public decimal? ExtraPrice { get; set; }
    public IEnumerable<IngredientModifier> Modifiers { get; set; }
    public ProductExclusionState ExclusionState { get; set; }
    public int DisplayIndex { get; set; }
    public PointsCost PointsCost { get; set; }
}
