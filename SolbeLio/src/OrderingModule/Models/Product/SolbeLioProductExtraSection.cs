/*
 * Extends the shared optional-ingredient section with a display style, a tile mode and a
 * Description text that is rebuilt whenever the base refreshes its properties. The factory
 * override makes the base fill Ingredients with SolbeLioProductExtraIngredient instances, which is
 * the type the description filter looks for.
 */
using System.Linq;
using ApiService.DTO.Product;
using BusinessLogic.Core.Models.Product;
using ApiService.DTO.Enums;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.Interfaces;

namespace SolbeLio.OrderingModule.Models.Product;

public class SolbeLioProductExtraSection : NorratecProductExtraSection, ISolbeLioSection
{
    private string _description;

    public DisplayGroupDisplayStyle? DisplayStyle { get; }
    public ProductIngredientTileMode? TileMode { get; }
    public string Description
    {
        get => _description;
        private set => SetProperty(ref _description, value);
    }

    public SolbeLioProductExtraSection(ProductRecipeOptionalIngredientGroupModel ingredientGroup) : base(ingredientGroup)
    {
        DisplayStyle = ingredientGroup.DisplayStyle;

        // Groups that allow more than one pick get tile mode value 1, and all others get 0; for
        // example, MaxCount 3 gives 1, while MaxCount 1 or null gives 0.
        var isMulti = ingredientGroup.MaxCount.HasValue && ingredientGroup.MaxCount > 1 ? 1 : 0;

        TileMode = (ProductIngredientTileMode)isMulti;
    }

    private SolbeLioProductExtraSection(SolbeLioProductExtraSection extras) : base(extras)
    {
        DisplayStyle = extras.DisplayStyle;
        TileMode = extras.TileMode;
    }

    public override NorratecProductExtraSection Copy()
    {
        var copy = new SolbeLioProductExtraSection(this);
        return copy;
    }

    protected override NorratecProductExtraIngredient CreateExtraIngredient(ProductRecipeOptionalIngredientGroupOptionModel option)
    {
        return new SolbeLioProductExtraIngredient(option);
    }

    protected override void RefreshProperties()
    {
        base.RefreshProperties();
        RefreshDescription();
    }

    private void RefreshDescription()
    {
        // Joins the picked ingredients with commas, skipping those at quantity zero and any
        // ingredient of another type; quantities 2, 1 and 0 give "2 x A, B".
        Description = string.Join(", ", Ingredients.OfType<SolbeLioProductExtraIngredient>()
            .Where(ingredient => ingredient.Quantity > 0)
            .Select(GetIngredientNameWithQuantity));
    }

    private static string GetIngredientNameWithQuantity(SolbeLioProductExtraIngredient ingredient)
    {
        return ingredient.Quantity != 1 ? $"{ingredient.Quantity} x {ingredient.Name}" : ingredient.Name;
    }
}
