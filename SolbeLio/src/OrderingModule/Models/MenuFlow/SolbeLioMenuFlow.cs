/*
 * Extends the base menu flow with an image, an optional linked upsell flow and an IsOpen state on
 * its pages, which it creates as SolbeLioMenuFlowPageModel. Both public constructors open the
 * first visible page. The private constructors, used only by Copy, keep the copied pages' open
 * state. When a page fills up, TrySetNextPageOpenedAndCloseCurrent may hand the open state to the
 * next visible page.
 */
using ApiService.DTO.MenuFlow;
using BusinessLogic.Core.Models.MenuFlow;
using NORRATEC.Mvvm.Models;
using SolbeLio.OrderingModule.Models.OnlineMenu;
namespace SolbeLio.OrderingModule.Models.MenuFlow;

public sealed class SolbeLioMenuFlow : NorratecMenuFlow
{
    public NorratecImageSource Image { get; }

    /// <summary>
    /// The cart extension follows this link to remove upsells along with their main flow.
    /// </summary>
    public SolbeLioMenuFlow? UpsellMenuFlow { get; set; }

    public IReadOnlyList<SolbeLioMenuFlowPageModel> SolbeLioVisiblePages => VisiblePages.OfType<SolbeLioMenuFlowPageModel>().ToList();

    public SolbeLioMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel, SolbeLioOnlineMenuItemModel originalSolbeLioOnlineMenuItemModel) : base(originalMenuFlowDetailsModel, originalSolbeLioOnlineMenuItemModel)
    {
        Image = originalSolbeLioOnlineMenuItemModel.Image;

        OpenFirstVisiblePage();
    }

    public SolbeLioMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel, NorratecImageSource? image = null) : base(originalMenuFlowDetailsModel)
    {
        Image = image ?? new NorratecImageSource();

        OpenFirstVisiblePage();
    }

    private SolbeLioMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel, SolbeLioOnlineMenuItemModel originalSolbeLioOnlineMenuItemModel, IEnumerable<NorratecMenuFlowPageModel> pages) : base(originalMenuFlowDetailsModel, originalSolbeLioOnlineMenuItemModel, pages)
    {
        Image = originalSolbeLioOnlineMenuItemModel.Image;
    }

    private SolbeLioMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel, NorratecImageSource image, IEnumerable<NorratecMenuFlowPageModel> pages) : base(originalMenuFlowDetailsModel, pages)
    {
        Image = image;
    }

    protected override void ClearPages(IEnumerable<NorratecMenuFlowPageModel> pagesToClear)
    {
        base.ClearPages(pagesToClear);

        foreach (var page in pagesToClear.OfType<SolbeLioMenuFlowPageModel>())
        {
            page.IsOpen = false;
        }
    }

    protected override NorratecMenuFlowPageModel CreatePage(MenuFlowPage originalMenuFlowPage)
    {
        var originalMenuFlowPageModel = originalMenuFlowPage;
        var forbidRecipeCustomisation = _originalMenuFlowDetailsModel.ForbidRecipeCustomisation;
        var overridePrice = _originalMenuFlowDetailsModel.OverridePrice;

        // The override counts only when positive, so a null or zero price passes false.
        return new SolbeLioMenuFlowPageModel(originalMenuFlowPageModel, forbidRecipeCustomisation, overridePrice is > 0);
    }

    public void TrySetNextPageOpenedAndCloseCurrent(SolbeLioMenuFlowPageModel currentPage)
    {
        // Nothing changes unless the page holds exactly its max quantity.
        if (currentPage.ProductsQuantity == currentPage.PageMaxQuantity)
        {
            // For the last page the index is one past the end, which gives null. A page not in the
            // list gives -1 + 1 = 0, the first page.
            if (SolbeLioVisiblePages.ElementAtOrDefault(SolbeLioVisiblePages.ToList().IndexOf(currentPage) + 1) is { } nextPage)
            {
                // The open state moves only when the current page is completed and the next page
                // is required. Otherwise the current page stays open and the next one closes.
                currentPage.IsOpen = !currentPage.IsCompleted || !nextPage.IsRequired;
                nextPage.IsOpen = !currentPage.IsOpen;
            }
        }
    }

    public SolbeLioMenuFlow Copy(bool isClean = false)
    {
        // A clean copy drops selections, and the flow-level fields set below are not carried over.
        var pages = Pages.Select(page => page.Copy(isClean)).ToList();

        var newPage = _originalOnlineMenuItemModel is SolbeLioOnlineMenuItemModel onlineMenuItemModel
            ? new SolbeLioMenuFlow(_originalMenuFlowDetailsModel, onlineMenuItemModel, pages)
            : new SolbeLioMenuFlow(_originalMenuFlowDetailsModel, Image, pages);

        if (!isClean)
        {
            newPage.SpecialInstructions = SpecialInstructions;
            newPage.FavoriteMenuFlow = FavoriteMenuFlow;
            newPage.Quantity = Quantity;
            // The upsell is shared by reference.
            newPage.UpsellMenuFlow = UpsellMenuFlow;
        }

        return newPage;
    }

    private void OpenFirstVisiblePage()
    {
        if (SolbeLioVisiblePages.FirstOrDefault() is { } firstPage)
        {
            // An already completed page starts closed.
            firstPage.IsOpen = !firstPage.IsCompleted;
        }
    }
}
