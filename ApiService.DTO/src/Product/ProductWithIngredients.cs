/*
 * A product with its size options and an ingredient list in the obsolete ProductIngredient shape.
 * The type itself is also marked obsolete, and ProductRecipeModel carries comparable recipe data.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

[System.Obsolete]
public class ProductWithIngredients
{
    public long ProductId { get; set; }

    public long Plu { get; set; }

    public string ProductName { get; set; }

    public decimal Price { get; set; }

    public double StockQuantity { get; set; }
    public ProductExclusionState ExclusionState { get; set; }

    public IEnumerable<ProductSizeOption> ProductSizeOptions { get; set; }

    public IEnumerable<ProductIngredient> Ingredients { get; set; }
}
