/*
 * Full recipe view of a product: ids, name, price, stock quantity, instruction flag and exclusion
 * state. It also carries size options, default ingredient groups and optional ingredient groups,
 * each built from the matching ProductRecipe models.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

public class ProductRecipeModel
{
    /// <summary>
    /// ProductId and Plu serialize as ProductID and PLU.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("ProductID")] 
    public long ProductId { get; set; }

    [Newtonsoft.Json.JsonProperty("PLU")]
    public long Plu { get; set; }
    public string ProductName { get; set; }
    public decimal Price { get; set; }
    public double StockQuantity { get; set; }
    public bool IsInstruction { get; set; }
    public ProductExclusionState ExclusionState { get; set; }
    public IEnumerable<ProductSizeOption> ProductSizeOptions { get; set; }
    public IEnumerable<ProductRecipeDefaultIngredientModel> DefaultIngredients { get; set; }
    public IEnumerable<ProductRecipeOptionalIngredientGroupModel> OptionalIngredientsGroups { get; set; }
}
