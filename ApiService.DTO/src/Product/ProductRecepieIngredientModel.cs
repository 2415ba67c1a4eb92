/*
 * One ingredient row within a product recipe, naming both the product and the ingredient by id and
 * PLU, with quantity, category, active flag and modifiers. As a struct, it is copied by value.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Product;

public struct ProductRecepieIngredientModel
{
    public long RecipeId { get; set; }
    public long ProductId { get; set; }
    public long ProductPLU { get; set; }
    public long IngredientId { get; set; }
    public long IngredientPLU { get; set; }
    public string Description { get; set; }
    public double Quantity { get; set; }
    public string POSDisplay { get; set; }
    public int CategoryId { get; set; }
    public bool IsActive { get; set; }

    public IEnumerable<ProductModifier> Modifiers { get; set; }
}
