/*
 * Extends the shared size option with an image and swaps in the SolbeLio section types through the
 * factory overrides. As a result, the sections and extras the base builds for this size carry
 * descriptions and tile modes.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using BusinessLogic.Core.Models.Product;
using NORRATEC.Mvvm.Models;

namespace SolbeLio.OrderingModule.Models.Product;

public class SolbeLioSizingOption : NorratecProductSizingOption
{
    public NorratecImageSource Image { get; }

    public SolbeLioSizingOption(ProductRecipeModel product, ProductSizeOption sizeOption, bool hasPriceOverride, PriceChangeMode priceChangeMode, decimal priceChangeValue)
        : base(product, sizeOption, hasPriceOverride, priceChangeMode, priceChangeValue)
    {
        Image = new NorratecImageSource();
    }

    private SolbeLioSizingOption(SolbeLioSizingOption sizingOption, NorratecImageSource image) 
        : base(sizingOption)
    {
        Image = image;
    }

    public override NorratecProductSizingOption Copy()
    {
        // The copy is made through the base copy constructor and is given this option's image
        // object, so both share one image instead of the copy getting a new empty one.
        var copy = new SolbeLioSizingOption(this, Image);
        return copy;
    }

    protected override NorratecProductSection CreateProductSection(ProductRecipeDefaultIngredientModel productRecipeDefaultIngredientGroupModel)
    {
        return new SolbeLioProductSection(productRecipeDefaultIngredientGroupModel);
    }

    protected override NorratecProductExtraSection CreateExtra(ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel)
    {
        return new SolbeLioProductExtraSection(productRecipeOptionalIngredientGroupModel);
    }

    /// <summary>
    /// Optional ingredient groups can arrive here as well as at CreateExtra, and both paths produce
    /// SolbeLio types.
    /// </summary>
    protected override NorratecProductSection CreateProductSection(ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel)
    {
        return new SolbeLioProductSection(productRecipeOptionalIngredientGroupModel);
    }
}
