/*
 * A group of default ingredient options for a recipe, with a required flag, a display name and a
 * display style.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Product;

public class ProductRecipeDefaultIngredientModel
{
    public bool IsRequired { get; set; }
    public string DisplayName { get; set; }
    public DisplayGroupDisplayStyle DisplayStyle { get; set; }

    public IEnumerable<ProductRecipeDefaultIngredientOptionModel> Options { get; set; }
}
