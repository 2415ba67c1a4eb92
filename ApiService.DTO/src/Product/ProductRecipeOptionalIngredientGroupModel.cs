/*
 * A group of optional ingredient options with a display name and style, an int MinCount and a
 * nullable MaxCount.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

public class ProductRecipeOptionalIngredientGroupModel
{
    public int MinCount { get; set; }
    public int? MaxCount { get; set; }
    public string DisplayName { get; set; }
    public DisplayGroupDisplayStyle DisplayStyle { get; set; }

    public IEnumerable<ProductRecipeOptionalIngredientGroupOptionModel> Options { get; set; }
}
