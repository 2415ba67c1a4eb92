/*
 * Minimal concrete subclasses that let tests construct product and menu-flow models. TestProduct
 * turns optional groups into TestExtras, which turn options into TestExtra items. The product-side
 * Copy methods and the section and sizing factories throw NotSupportedException, so only the
 * extras path is usable. The menu-flow chain creates a TestMenuFlowPage for each page and a
 * TestMenuFlowProduct for each product, passing the page's price-change mode and value down to
 * each product.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.Product;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Product;

namespace Tests.BusinessLogic.Core;

// The brand apps derive their own products, extras and menu flows from these abstract models; the
// tests use the plainest derivations.

internal sealed class TestProduct(ProductRecipeModel recipe) : NorratecProduct(recipe)
{
    public override NorratecProduct Copy(bool clean = false) => throw new NotSupportedException();

    protected override NorratecProductSection CreateProductSection(ProductRecipeOptionalIngredientGroupModel group) => throw new NotSupportedException();

    protected override NorratecProductSection CreateProductSection(ProductRecipeDefaultIngredientModel group) => throw new NotSupportedException();

    /// <summary>
    /// The only product factory that works, so extras are the one product part these tests can
    /// exercise.
    /// </summary>
    protected override NorratecProductExtraSection CreateExtra(ProductRecipeOptionalIngredientGroupModel group) => new TestExtras(group);

    protected override NorratecProductSizingOption CreateSizingOption(ProductRecipeModel sizing, ProductSizeOption option) => throw new NotSupportedException();
}

internal sealed class TestExtras(ProductRecipeOptionalIngredientGroupModel group) : NorratecProductExtraSection(group)
{
    public override NorratecProductExtraSection Copy() => throw new NotSupportedException();

    protected override NorratecProductExtraIngredient CreateExtraIngredient(ProductRecipeOptionalIngredientGroupOptionModel option) => new TestExtra(option);
}

internal sealed class TestExtra(ProductRecipeOptionalIngredientGroupOptionModel option) : NorratecProductExtraIngredient(option)
{
    public override NorratecProductExtraIngredient Copy() => throw new NotSupportedException();
}

internal sealed class TestMenuFlow(MenuFlowDetailsModel details) : NorratecMenuFlow(details)
{
    protected override NorratecMenuFlowPageModel CreatePage(MenuFlowPage page) => new TestMenuFlowPage(page);
}

internal sealed class TestMenuFlowPage(MenuFlowPage page) : NorratecMenuFlowPageModel(page, false, false)
{
    /// <summary>
    /// forbidRecipeCustomization is not passed on; TestMenuFlowProduct always gives false for it.
    /// The price-change mode and value are read from the original page.
    /// </summary>
    protected override NorratecMenuFlowProduct CreateProduct(MenuFlowProduct product, int parentPageId, bool forbidRecipeCustomization, bool hasPriceOverride)
        => new TestMenuFlowProduct(product, parentPageId, hasPriceOverride, OriginalMenuFlowPage.PriceChangeMode, OriginalMenuFlowPage.PriceChangeValue);

    public override NorratecMenuFlowPageModel Copy(bool clean = false) => throw new NotSupportedException();
}

internal sealed class TestMenuFlowProduct(MenuFlowProduct product, int parentPageId, bool hasPriceOverride, PriceChangeMode priceChangeMode, decimal? priceChangeValue)
    : NorratecMenuFlowProduct(product, parentPageId, false, hasPriceOverride, priceChangeMode, priceChangeValue)
{
    /// <summary>
    /// Rebuilds the copy from the original product model and page settings, then sets its quantity:
    /// 0 when clean, otherwise the current Quantity. Nothing else from this instance is carried
    /// over.
    /// </summary>
    public override NorratecMenuFlowProduct Copy(bool clean = false)
    {
        var copy = new TestMenuFlowProduct(OriginalProduct, ParentPageId, HasPriceOverride, PriceChangeMode, PriceChangeValue);
        copy.SetQuantity(clean ? 0 : Quantity);
        return copy;
    }
}
