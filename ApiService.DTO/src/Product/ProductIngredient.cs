/*
 * One ingredient of a product with its mode, optional extra price, modifiers, swaps, optional
 * display group and display order. The type is marked obsolete, so each reference to it is flagged
 * at build time; the ProductRecipe ingredient models hold comparable data.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

[System.Obsolete]
public class ProductIngredient
{
    public long IngredientPlu { get; set; }
    public string IngredientName { get; set; }
    public IngredientMode IngredientMode { get; set; }
    public decimal? ExtraPrice { get; set; }
    public IEnumerable<IngredientModifier> Modifiers { get; set; }
    public IEnumerable<IngredientSwap> Swaps { get; set; }
    public int? IngredientDisplayGroupId { get; set; }
    public string IngredientDisplayGroupName { get; set; }
    public ProductExclusionState ExclusionState { get; set; }
    public int DisplayIndex { get; set; }
}
