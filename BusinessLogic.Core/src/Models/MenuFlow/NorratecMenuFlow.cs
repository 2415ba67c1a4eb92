/*
 * Models a menu flow cart item made of ordered pages, built from a menu flow details model with
 * values optionally overridden by an online menu item model. The constructor takes id, price,
 * energy, dietary tags and availability from these models, clears product links from the last
 * visible page onward, then builds the pages through the abstract CreatePage. Selection methods
 * forward to the page model and then call RefreshProperties. RefreshProperties rebuilds the
 * visible chain of pages by following product links, clears pages left off the chain, and updates
 * page numbering, enabled flags, total price and IsCompleted. The enabled flags and completion are
 * read from VisiblePages, so the chain must be rebuilt first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Dietary;
using ApiService.DTO.Enums;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Extensions;
using NORRATEC.Extensions;
using System.Reactive.Subjects;
using ApiService.DTO.Energy;
using ApiService.DTO.MenuFlow;
using BusinessLogic.Core.Models.Product;
using DynamicData.Binding;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Collections.Concurrent;
using MITAREL.Agnostics.Extensions;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace BusinessLogic.Core.Models.MenuFlow;

public abstract class NorratecMenuFlow : NorratecCartItem
{
    /// <summary>
    /// Pages not hidden from the kiosk, in the order of Pages; the visible chain is always drawn
    /// from this list, which is fixed after construction.
    /// </summary>
    private readonly IList<NorratecMenuFlowPageModel> _allNotHiddenPages;
    /// <summary>
    /// Highest PageNo among the details model's non-hidden pages that have a PageNo, or 0 when
    /// there are none; the chain stops at this page.
    /// </summary>
    private readonly int _lastVisiblePageNo;
    protected readonly MenuFlowDetailsModel _originalMenuFlowDetailsModel;
    protected readonly NorratecOnlineMenuItemModel _originalOnlineMenuItemModel;
    
    private bool _isCompleted;
    private string _specialInstructions;
    private NorratecFavoriteMenuFlow _favoriteMenuFlow;
    private NorratecScheduledPriceModel _scheduledPrice;

    public int Id { get; }

    public int? BrandId { get; }

    public EnergyModel EnergyModel { get; }
    
    public decimal Price { get; }

    public IReadOnlyList<NorratecMenuFlowPageModel> Pages { get; }

    /// <summary>
    /// RefreshVisiblePages synchronizes this list in place, so the same instance stays exposed for
    /// the object's lifetime.
    /// </summary>
    public ConcurrentObservableList<NorratecMenuFlowPageModel> VisiblePages { get; } = new(null);
    
    public ProductExclusionState AvailabilityState { get; }

    public int? UpsellMenuFlowId { get; }

    public bool IsCompleted
    {
        get => _isCompleted;
        private set => SetProperty(ref _isCompleted, value);
    }

    public IReadOnlyList<DietaryTag> DietaryTags { get; }

    public string SpecialInstructions
    {
        get => _specialInstructions;
        set => SetProperty(ref _specialInstructions, value);
    }

    public NorratecFavoriteMenuFlow FavoriteMenuFlow
    {
        get => _favoriteMenuFlow;
        // Assigning a favorite also sets the inherited IsFavorite flag to whether the value is
        // non-null.
        set => SetProperty(ref _favoriteMenuFlow, value, () =>
        {
            IsFavorite = value != null;
        });
    }

    public NorratecScheduledPriceModel ScheduledPrice
    {
        get => _scheduledPrice;
        set => SetProperty(ref _scheduledPrice, value);
    }

    protected NorratecMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel, NorratecOnlineMenuItemModel originalOnlineMenuItemModel, IEnumerable<NorratecMenuFlowPageModel> pages = null)
        : this(originalMenuFlowDetailsModel,
            originalOnlineMenuItemModel.ProductName,
            originalOnlineMenuItemModel.Description,
            originalOnlineMenuItemModel,
            pages)
    {
    }

    protected NorratecMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel, IEnumerable<NorratecMenuFlowPageModel> pages = null)
        : this(originalMenuFlowDetailsModel,
            originalMenuFlowDetailsModel.MenuFlowName,
            originalMenuFlowDetailsModel.CustomerFriendlyDescription,
            null,
            pages)
    {
    }

    private NorratecMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel,
                        string menuFlowName,
                        string customerDescription,
                        NorratecOnlineMenuItemModel originalOnlineMenuItemModel = null,
                        IEnumerable<NorratecMenuFlowPageModel> pages = null)
        : base(NorratecCartItemType.MenuFlow, menuFlowName, customerDescription)
    {
        _originalMenuFlowDetailsModel = originalMenuFlowDetailsModel;
        UpsellMenuFlowId = originalMenuFlowDetailsModel.UpsellMenuFlowId;

        Id = originalMenuFlowDetailsModel.MenuFlowId;
        
        AvailabilityState = originalMenuFlowDetailsModel.State;
        // The online item's energy is used only when it has values; otherwise the details model's
        // kilojoules become MinEnergy.
        EnergyModel = originalOnlineMenuItemModel != null && originalOnlineMenuItemModel.EnergyModel.HasValues()
            ? originalOnlineMenuItemModel.EnergyModel
            : new EnergyModel
            {
                MinEnergy = originalMenuFlowDetailsModel.Kilojoules,
                Unit = EnergyConversionTypeEnum.Kilojoules
            };
        
        // A missing override price becomes 0; GetTotalPrice prefers a scheduled price over this.
        Price = originalMenuFlowDetailsModel.OverridePrice ?? 0;
        DietaryTags = (originalMenuFlowDetailsModel.DietaryTags?.ToDietaryTags() ?? []).ToReadOnlyList();
        
        // When an online item is given, its brand, availability state and scheduled price take
        // over, replacing the AvailabilityState set from the details model.
        if (originalOnlineMenuItemModel != null)
        {
            _originalOnlineMenuItemModel = originalOnlineMenuItemModel;
            BrandId = originalOnlineMenuItemModel.BrandId;
            AvailabilityState = originalOnlineMenuItemModel.AvailabilityState;
            ScheduledPrice = originalOnlineMenuItemModel.ScheduledPrice;
        }
        
        // The last visible page number must be known before FixLinksToPage, and both must run
        // before CreatePage so the pages are built from the cleared links.
        _lastVisiblePageNo = GetLastVisiblePageNo();
        
        FixLinksToPage();

        // Pages passed in are used as supplied; otherwise they are created from the details pages
        // sorted by PageNo, and a null page list yields no pages.
        Pages = (pages ?? _originalMenuFlowDetailsModel.Pages
            ?.OrderBy(page => page.PageNo)
            .Select(CreatePage) ?? []).ToReadOnlyList();

        _allNotHiddenPages = Pages.Where(page => page.HideFromKiosk == false).ToList();
        // RefreshProperties is virtual, so an override runs here before the derived constructor's
        // body.
        RefreshProperties();
    }

    protected abstract NorratecMenuFlowPageModel CreatePage(MenuFlowPage originalMenuFlowPage);

    public bool SelectProduct(NorratecMenuFlowPageModel pageModel, NorratecMenuFlowProduct product, int additionalQuantity = 1)
    {
        // If already selected maybe need to remove it from the Page
        if (product.Quantity > 0)
        {
            // Selecting a product that already has a quantity toggles it off, and the method
            // reports false.
            RemoveSelectedProduct(pageModel, product);
            return false;
        }

        if (product.Quantity != 0 || !pageModel.CanIncreaseProductQuantity(product, 1))
        {
            // When the page cannot take one more, combo pages and pages limited to one product
            // swap the selection; for example, with A selected on a max-1 page, selecting B
            // unselects A and selects B. Other full pages refuse.
            if (pageModel.DisplayStyle == DisplayGroupDisplayStyle.Combo ||
                pageModel.PageMaxQuantity == 1)
            {
                // For some pages only 1 product can be selected.
                // In such cases we need to unselect currently selected product then select the new one
                NorratecMenuFlowProduct currentlySelectedProduct = pageModel.SelectedProducts.FirstOrDefault();
                // RemoveSelectedProduct refreshes state here, and OnSelectProduct refreshes again
                // once the new product is selected.
                RemoveSelectedProduct(pageModel, currentlySelectedProduct);

                return OnSelectProduct(pageModel, product, additionalQuantity);
            }
            else
            {
                return false;
            }
        }
        
        return OnSelectProduct(pageModel, product, additionalQuantity);
    }

    private bool OnSelectProduct(NorratecMenuFlowPageModel pageModel, NorratecMenuFlowProduct product, int additionalQuantity)
    {
        bool productSelected = pageModel.SelectProduct(product, additionalQuantity);

        // Nothing is recalculated when the page rejects the selection.
        if (productSelected)
        {
            RefreshProperties();
        }

        return productSelected;
    }

    public void RemoveSelectedProduct(NorratecMenuFlowPageModel pageModel, NorratecMenuFlowProduct product)
    {
        pageModel.UnselectProduct(product);
        RefreshProperties();
    }

    public bool IncreaseProductQuantity(NorratecMenuFlowPageModel pageModel, NorratecMenuFlowProduct product, int additionalQuantity = 1)
    {
        bool productQuantityIncreased = pageModel.IncreaseProductQuantity(product, additionalQuantity);

        if (productQuantityIncreased)
        {
            RefreshProperties();
        }
        
        return productQuantityIncreased;
    }

    public void DecreaseProductQuantity(NorratecMenuFlowPageModel pageModel, NorratecMenuFlowProduct product)
    {
        pageModel.DecreaseProductQuantity(product);
        RefreshProperties();
    }

    public void SetProductWithIngredients(NorratecMenuFlowPageModel page, NorratecMenuFlowProduct preselectedProductProduct, NorratecProduct copy)
    {
        page.SetProductWithIngredients(preselectedProductProduct, copy);
        RefreshProperties();
    }

    /// <summary>
    /// The order matters: enabled flags and completion depend on the rebuilt VisiblePages, and the
    /// price depends on pages cleared during that rebuild.
    /// </summary>
    protected virtual void RefreshProperties()
    {
        RefreshVisiblePages();
        UpdatePagesEnabledState();
        RecalculateTotalPrice();
        RefreshIsCompleted();
    }

    /// <summary>
    /// Example: Price 10 with no scheduled price, and pages totalling 1.5 and 2, gives 13.5.
    /// </summary>
    protected override decimal GetTotalPrice()
    {
        return (ScheduledPrice?.ScheduledPrice ?? Price)
               + Pages.Sum(page => page.TotalPrice);
    }

    protected void RefreshVisiblePages()
    {
        // Returns early when nothing is selectable. Otherwise the chain is rebuilt every time,
        // because a changed selection can drop pages even when all of them are visible now.
        if (_allNotHiddenPages.IsNullOrEmpty())
        {
            return;
        }

        List<NorratecMenuFlowPageModel> visiblePages = [];

        // The chain always starts at the first non-hidden page.
        AddPageAndItsLinks(_allNotHiddenPages.First(), visiblePages);
        // Pages that drop off the chain lose their selections, so their totals no longer count in
        // GetTotalPrice.
        ClearPages(_allNotHiddenPages.Except(visiblePages));
        VisiblePages.Synchronize(visiblePages);
        UpdateVisiblePagesOrderId();
    }

    private void AddPageAndItsLinks(NorratecMenuFlowPageModel currentPage, IList<NorratecMenuFlowPageModel> visiblePages)
    {
        // Stops revisiting a page already in the chain.
        if (visiblePages.Contains(currentPage))
        {
            return;
        }

        visiblePages.Add(currentPage);

        // The last visible page ends the chain regardless of links.
        if (currentPage.PageNo == _lastVisiblePageNo)
        {
            return;
        }

        if (currentPage.HasProductsLinkedToAnotherPage == false)
        {
            // A page without linked products continues to the next non-hidden page with a higher
            // PageNo.
            NorratecMenuFlowPageModel page = _allNotHiddenPages.FirstOrDefault(page => page.PageNo > currentPage.PageNo);

            if (page != null)
            {
                AddPageAndItsLinks(page, visiblePages);
            }
            
            return;
        }

        // For example, if page 1 offers products linking to page 3 or page 4, selecting the one
        // linking to 4 gives the chain 1, 4, and page 3 is cleared. With no selection yet the
        // chain ends at page 1.
        int? linkedPageNo = GetNextVisiblePageNo(currentPage);

        if (linkedPageNo == null)
        {
            return;
        }

        NorratecMenuFlowPageModel linkedPage = _allNotHiddenPages.FirstOrDefault(page => page.PageNo == linkedPageNo);

        if (linkedPage == null)
        {
            return;
        }

        AddPageAndItsLinks(linkedPage, visiblePages);
    }

    protected virtual void ClearPages(IEnumerable<NorratecMenuFlowPageModel> pagesToClear)
    {
        foreach (NorratecMenuFlowPageModel page in pagesToClear)
        {
            page.UnselectAllProducts();
        }
    }

    /// <summary>
    /// OrderId is the 1-based position in the chain, not the PageNo; the chain 1, 4 gets OrderIds 1
    /// and 2.
    /// </summary>
    private void UpdateVisiblePagesOrderId()
    {
        for (int index = 0; index < VisiblePages.Count; index++)
        {
            VisiblePages[index].OrderId = index + 1;
        }
    }

    private static int? GetNextVisiblePageNo(NorratecMenuFlowPageModel currentPage)
    {
        int? linkedPageNo;

        // When every product shares one target, that target is followed without needing a
        // selection.
        if (currentPage.HasAllProductsLinkedToTheSamePage)
        {
            linkedPageNo = currentPage.AvailableProducts.First().LinksToPage;
        }
        else
        {
            // Otherwise the single selected product decides the target; no selection gives no
            // link, and more than one selection throws.
            switch (currentPage.SelectedProducts.Count)
            {
                case 0:
                    linkedPageNo = null;

                    break;
                case > 1:
                    throw new Exception("Setup issue. Multiple products on a page that products linked to another page.");
                default:
                    linkedPageNo = currentPage.SelectedProducts.First().LinksToPage;

                    break;
            }
        }

        // Links to the same page or an earlier one are treated as no link; a null link also yields
        // null here.
        return linkedPageNo <= currentPage.PageNo ? null : linkedPageNo;
    }

    private void RefreshIsCompleted()
    {
        // An empty chain counts as completed. Otherwise every visible page must be completed, and
        // the last page must not be waiting on a link to a further page.
        IsCompleted = VisiblePages.IsNullOrEmpty() ? true : VisiblePages.All(page => page.IsCompleted) && VisiblePages.Last() is { HasProductsLinkedToAnotherPage: false };
    }

    private void UpdatePagesEnabledState()
    {
        if (VisiblePages.IsNullOrEmpty())
        {
            return;
        }

        // The first visible page is always enabled.
        VisiblePages.First().IsEnabled = true;

        for (int index = 1; index < VisiblePages.Count; index++)
        {
            NorratecMenuFlowPageModel currentPage = VisiblePages[index];
            NorratecMenuFlowPageModel previousPage = VisiblePages.ElementAt(index - 1);

            // A later page is enabled when the previous page is completed, or when either the
            // previous page or the current page is optional.
            currentPage.IsEnabled = previousPage.IsCompleted
                                    || !previousPage.IsRequired
                                    || !currentPage.IsRequired;
        }
    }

    private void FixLinksToPage()
    {
        // This changes the products of the details model in place. For example, if pages 1 to 4
        // exist and page 4 is hidden, the last visible page is 3, and links on pages 3 and 4 are
        // cleared.
        foreach (MenuFlowPage page in _originalMenuFlowDetailsModel.Pages ?? [])
        {
            // A page with a null PageNo fails this comparison, so its links are kept.
            if (page.PageNo >= _lastVisiblePageNo)
            {
                foreach (MenuFlowProduct product in page.Products ?? [])
                {
                    product.LinksToPage = null;
                }
            }
        }
    }

    private int GetLastVisiblePageNo()
    {
        return _originalMenuFlowDetailsModel.Pages
            ?.Where(page => !page.HideFromKiosk && page.PageNo != null)
            .OrderBy(page => page.PageNo.Value)
            .LastOrDefault()
            ?.PageNo ?? 0;
    }
}
