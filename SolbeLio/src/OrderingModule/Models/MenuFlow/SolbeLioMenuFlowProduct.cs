/*
 * A menu flow product that adds an image and an observable IsLastOnPage flag. Both constructors
 * start with an empty image. Copy uses the private constructor to pass a copied ingredient
 * product, then restores the quantity and image.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.Product;
using BusinessLogic.Core.Models.MenuFlow;
using NORRATEC.Mvvm.Models;
using SolbeLio.OrderingModule.Models.Product;
namespace SolbeLio.OrderingModule.Models.MenuFlow;

public sealed class SolbeLioMenuFlowProduct : NorratecMenuFlowProduct
{
    private bool _isLastOnPage;

    public NorratecImageSource Image { get; private set; }

    public bool IsLastOnPage
    {
        get => _isLastOnPage;
        set => SetProperty(ref _isLastOnPage, value);
    }

    public SolbeLioMenuFlowProduct(MenuFlowProduct product, int parentPageId, bool forbidRecipeCustomization, bool hasPriceOverride, PriceChangeMode priceChangeMode, decimal? priceChangeValue) : base(product, parentPageId, forbidRecipeCustomization, hasPriceOverride, priceChangeMode, priceChangeValue)
    {
        Image = new NorratecImageSource();
    }

    private SolbeLioMenuFlowProduct(MenuFlowProduct product, int parentPageId, bool canCustomize, bool hasPriceOverride, PriceChangeMode priceChangeMode, decimal? priceChangeValue, SolbeLioProduct? productWithIngredients) : base(product, parentPageId, canCustomize, hasPriceOverride, priceChangeMode, priceChangeValue, productWithIngredients)
    {
        Image = new NorratecImageSource();
    }

    public override NorratecMenuFlowProduct Copy(bool clean = false)
    {
        // The explicit cast throws when ProductWithIngredients copies to anything other than a
        // SolbeLioProduct. A null ingredient product stays null.
        var result = new SolbeLioMenuFlowProduct(OriginalProduct, ParentPageId, CanCustomize, HasPriceOverride, PriceChangeMode, PriceChangeValue, (SolbeLioProduct?) ProductWithIngredients?.Copy(clean));

        // A clean copy starts at quantity 0, and otherwise the source quantity is kept.
        result.SetQuantity(clean ? 0 : Quantity);
        // The image instance is shared, not duplicated.
        result.Image = Image;

        return result;
    }
}
