/*
 * A menu flow page that adds an observable IsOpen flag and builds its products as
 * SolbeLioMenuFlowProduct, passing the page's price change mode and value into each one. Copy
 * builds a new page through the private constructor, carrying over products, selections,
 * IsEnabled, IsOpen and OrderId.
 */
using ApiService.DTO.MenuFlow;
using BusinessLogic.Core.Models.MenuFlow;
namespace SolbeLio.OrderingModule.Models.MenuFlow;

public sealed class SolbeLioMenuFlowPageModel : NorratecMenuFlowPageModel
{
    private bool _isOpen;

    public bool IsOpen
    {
        get => _isOpen;
        set => SetProperty(ref _isOpen, value);
    }

    public SolbeLioMenuFlowPageModel(MenuFlowPage originalMenuFlowPage, bool forbidRecipeCustomisation, bool hasPriceOverride) : base(originalMenuFlowPage, forbidRecipeCustomisation, hasPriceOverride)
    {
    }

    private SolbeLioMenuFlowPageModel(MenuFlowPage originalMenuFlowPage, IEnumerable<NorratecMenuFlowProduct> products, IEnumerable<NorratecMenuFlowProduct> selectedProducts, bool isEnabled, bool isOpen) : base(originalMenuFlowPage, products, selectedProducts)
    {
        IsEnabled = isEnabled;
        // Setting these after base construction restores the source page's enabled and open state
        // in the copy.
        IsOpen = isOpen;
    }

    protected override NorratecMenuFlowProduct CreateProduct(MenuFlowProduct product, int parentPageId, bool forbidRecipeCustomization, bool hasPriceOverride)
        => new SolbeLioMenuFlowProduct(product, parentPageId, forbidRecipeCustomization, hasPriceOverride, OriginalMenuFlowPage.PriceChangeMode, OriginalMenuFlowPage.PriceChangeValue);

    public override NorratecMenuFlowPageModel Copy(bool clean = false)
    {
        var originalMenuFlowPage = OriginalMenuFlowPage;
        var products = CopyProducts(_allProducts, clean);
        // A clean copy keeps every product but no selections, and each product is copied clean.
        // Selections are copied separately from the full product list, so in the copy they are
        // distinct instances from the copied products.
        var selectedProducts = clean ? Array.Empty<NorratecMenuFlowProduct>() : CopyProducts(SelectedProducts.ToList());

        return new SolbeLioMenuFlowPageModel(originalMenuFlowPage, products, selectedProducts, IsEnabled, IsOpen)
        {
            OrderId = OrderId
        };
    }

    private static IEnumerable<NorratecMenuFlowProduct> CopyProducts(IEnumerable<NorratecMenuFlowProduct> products, bool clean = false) => products.Select(product => product.Copy(clean));
}
