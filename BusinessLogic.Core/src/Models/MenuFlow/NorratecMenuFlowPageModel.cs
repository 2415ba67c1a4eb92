/*
 * Holds one menu-flow page and the customer's picks on it, keeping two views of the same choices
 * in step. AvailableProducts holds the page's own product instances, and SelectedProducts holds
 * separate copies of those that were picked. Every select, increase, decrease or unselect call
 * accepts either instance, matches its counterpart by Id, and changes the quantity on both. It
 * then calls OnSectionSelectedProductChanged, which recomputes totals, completion and capacity
 * through RefreshProperties. ProductsQuantity is counted from the available side, while TotalPrice
 * is summed from the selected copies, so a change made to only one side skews one of the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using BusinessLogic.Core.Models.Product;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Collections.Concurrent;
using MITAREL.Agnostics.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Collections.Concurrent;

namespace BusinessLogic.Core.Models.MenuFlow;

public abstract class NorratecMenuFlowPageModel : NotifyPropertyChanged
{
    /// <summary>
    /// Every product on the page, excluded ones included; AvailableProducts is drawn from this
    /// list.
    /// </summary>
    protected readonly IReadOnlyList<NorratecMenuFlowProduct> _allProducts;
    private int _orderId;
    private decimal _totalPrice;
    private int _productsQuantity;
    private bool _canRemoveProducts;
    private bool _isCompleted;
    private bool _isAnySelected;
    private int _requiredToComplete;
    private bool _isEnabled;
    private int _leftToChoose;
    private bool _canAddMore;
    /// <summary>
    /// Either taken from the constructor argument or, for a page built from an existing product
    /// list, true when any available product has an override.
    /// </summary>
    public bool HasPriceOverride { get; }
    public int? PageNo { get; }
    public bool IsRequired { get; }
    public int PageId { get; }
    public string PageTitle { get; }
    public string UpsellText { get; }
    public string PageFriendlyName { get; }
    public int? PageMinQuantity { get; }
    public bool HideFromKiosk { get; }
    public DisplayGroupDisplayStyle DisplayStyle { get; }
    public MenuFlowPage OriginalMenuFlowPage { get; }

    public int? PageMaxQuantity { get; }
    public bool HasProductsLinkedToAnotherPage { get; }
    public bool HasAllProductsLinkedToTheSamePage { get; }

    /// <summary>
    /// Copies of picked products, each matched to its available entry by Id rather than by
    /// reference.
    /// </summary>
    public ConcurrentObservableList<NorratecMenuFlowProduct> SelectedProducts { get; }

    public IReadOnlyList<NorratecMenuFlowProduct> AvailableProducts { get; }

    public int OrderId
    {
        get => _orderId;
        set => SetProperty(ref _orderId, value);
    }

    public decimal TotalPrice
    {
        get => _totalPrice;
        private set => SetProperty(ref _totalPrice, value);
    }

    public int ProductsQuantity
    {
        get => _productsQuantity;
        private set => SetProperty(ref _productsQuantity, value);
    }

    public bool CanRemoveProducts
    {
        get => _canRemoveProducts;
        private set => SetProperty(ref _canRemoveProducts, value);
    }

    public bool IsCompleted
    {
        get => _isCompleted;
        private set => SetProperty(ref _isCompleted, value);
    }

    public bool IsAnySelected
    {
        get => _isAnySelected;
        private set => SetProperty(ref _isAnySelected, value);
    }

    public int RequiredToComplete
    {
        get => _requiredToComplete;
        private set => SetProperty(ref _requiredToComplete, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }

    public int LeftToChoose
    {
        get => _leftToChoose;
        private set => SetProperty(ref _leftToChoose, value);
    }

    public bool CanAddMore
    {
        get => _canAddMore;
        private set => SetProperty(ref _canAddMore, value);
    }

    protected NorratecMenuFlowPageModel(
        MenuFlowPage originalMenuFlowPage,
        bool forbidRecipeCustomisation,
        bool hasPriceOverride) : this(originalMenuFlowPage)
    {
        // PageId is already set by the chained private constructor, so each created product gets
        // the correct parent page. A null product list gives an empty page.
        _allProducts = originalMenuFlowPage.Products
            ?.OrderBy(product => product.DisplayIndex)
            .Select(product => CreateProduct(product, PageId, forbidRecipeCustomisation, hasPriceOverride))
            .ToReadOnlyList() ?? Array.Empty<NorratecMenuFlowProduct>().ToReadOnlyList();
        AvailableProducts = _allProducts
            .Where(product => product.ProductExclusionState == ProductExclusionState.Available)
            .ToReadOnlyList();
        // Products whose constructor gave them a starting quantity, for example from an auto-add
        // count, start out selected as copies.
        SelectedProducts =
            new ConcurrentObservableList<NorratecMenuFlowProduct>(AvailableProducts.Where(product => product.Quantity > 0)
                .Select(product => product.Copy()));
        HasPriceOverride = hasPriceOverride;
        RefreshProperties();
        // A page that is already satisfied at creation, for example one with no minimum, starts
        // out enabled. Otherwise IsEnabled keeps its default of false until it is set from
        // outside.
        if (IsCompleted) IsEnabled = true;
    }

    protected NorratecMenuFlowPageModel(
        MenuFlowPage originalMenuFlowPage,
        IEnumerable<NorratecMenuFlowProduct> products,
        IEnumerable<NorratecMenuFlowProduct> selectedProducts) : this(originalMenuFlowPage)
    {
        _allProducts = products?.ToReadOnlyList() ?? Array.Empty<NorratecMenuFlowProduct>().ToReadOnlyList();
        AvailableProducts = _allProducts.Where(product => product.ProductExclusionState == ProductExclusionState.Available)
            .ToReadOnlyList();
        // The given selection is used as it stands; its items are not copied or checked against
        // the product list.
        SelectedProducts = new ConcurrentObservableList<NorratecMenuFlowProduct>(selectedProducts);
        HasPriceOverride = AvailableProducts.Any(product => product.HasPriceOverride);
        RefreshProperties();
        if (IsCompleted) IsEnabled = true;
    }
    
    private NorratecMenuFlowPageModel(MenuFlowPage originalMenuFlowPage)
    {
        OriginalMenuFlowPage = originalMenuFlowPage;
        PageNo = originalMenuFlowPage.PageNo;
        PageId = originalMenuFlowPage.PageIdentifier;
        PageTitle = originalMenuFlowPage.PageName;
        UpsellText = originalMenuFlowPage.UpsellText;
        PageFriendlyName = originalMenuFlowPage.PageDescription;
        PageMinQuantity = originalMenuFlowPage.PageMinQuantity;
        HideFromKiosk = originalMenuFlowPage.HideFromKiosk;
        DisplayStyle = originalMenuFlowPage.DisplayStyle;
        // A null minimum compares as false here, so only a positive minimum makes the page
        // required.
        IsRequired = PageMinQuantity > 0;
        // A maximum of zero or less is treated as no maximum.
        PageMaxQuantity = OriginalMenuFlowPage.PageMaxQuantity is null or <= 0
            ? null
            : OriginalMenuFlowPage.PageMaxQuantity;

        // Leaves both link flags false when there are no products.
        if (originalMenuFlowPage.Products.IsNullOrEmpty())
        {
            return;
        }

        // Counts the distinct later pages that products link to. For example, on page 2 with links
        // to 3, 3 and 4, the count is 2, so the page has links but not all to the same page. A
        // null PageNo makes every comparison false, which gives a count of 0.
        var linkedPagesCount = originalMenuFlowPage.Products
            .Where(product => product.LinksToPage > PageNo)
            .Select(product => product.LinksToPage)
            .Distinct()
            .Count();

        HasProductsLinkedToAnotherPage = linkedPagesCount > 0;
        HasAllProductsLinkedToTheSamePage = linkedPagesCount == 1;
    }
    protected abstract NorratecMenuFlowProduct CreateProduct(MenuFlowProduct product, int parentPageId, bool forbidRecipeCustomization, bool hasPriceOverride);
    public abstract NorratecMenuFlowPageModel Copy(bool clean = false);

    /// <summary>
    /// Takes the whole quantity of the product off its available entry. When the available entry
    /// itself is passed, this brings that entry to zero. The selected copy found by Id is then
    /// dropped.
    /// </summary>
    protected virtual void RemoveSelectedProduct(NorratecMenuFlowProduct product)
    {
        DecreaseAvailableProductQuantity(product.Id, product.Quantity);

        var productToRemove = product;

        if (!SelectedProducts.Contains(productToRemove))
        {
            productToRemove = GetSelectedProductById(product.Id);
        }

        if (productToRemove is not null && SelectedProducts.Contains(productToRemove))
        {
            SelectedProducts.Remove(productToRemove);
        }

        OnSectionSelectedProductChanged();
    }

    protected virtual void OnSectionSelectedProductChanged()
    {
        RefreshProperties();
    }

    /// <summary>
    /// With a maximum of 3, the method returns true at 2 picked and false at 3. With no maximum it
    /// always allows more.
    /// </summary>
    public bool CanAddMoreProducts(int additionalQuantity = 1)
    {
        if (PageMaxQuantity is not null)
        {
            return ProductsQuantity < PageMaxQuantity;
        }

        return true;
    }

    /// <summary>
    /// The change is passed on to the given product instance only; its counterpart on the other
    /// side is not updated here.
    /// </summary>
    public void SetProductWithIngredients(NorratecMenuFlowProduct preselectedProductProduct, NorratecProduct copy)
    {
        preselectedProductProduct.SetProductWithIngredients(copy);
        OnSectionSelectedProductChanged();
    }

    /// <summary>
    /// Zeroes every available entry before clearing the copies, so ProductsQuantity and TotalPrice
    /// both drop to zero on refresh.
    /// </summary>
    public void UnselectAllProducts()
    {
        foreach (var product in AvailableProducts)
        {
            product.CleanQuantity();
        }

        SelectedProducts.Clear();
        OnSectionSelectedProductChanged();
    }

    /// <summary>
    /// Also throws for a null product or one from another page, before any capacity check.
    /// </summary>
    public bool CanIncreaseProductQuantity(NorratecMenuFlowProduct product, int additionalQuantity = 1)
    {
        ThrowIfPageIdsNotMatch(product);
        return CanAddMoreProducts(additionalQuantity) && product.CanIncreaseQuantity(additionalQuantity);
    }

    /// <summary>
    /// A zero quantity passes the guard and still adds the product to the selection.
    /// </summary>
    public bool SelectProduct(NorratecMenuFlowProduct product, int additionalQuantity = 1)
    {
        if (additionalQuantity < 0)
        {
            throw new ArgumentException("Values below zero are not allowed", nameof(additionalQuantity));
        }

        ThrowIfPageIdsNotMatch(product);
        
        // For radio-button pages, picking anything clears the earlier pick first, even if the new
        // pick then fails the capacity check, which counts the page without it.
        if (DisplayStyle == DisplayGroupDisplayStyle.RadioButtonsList && SelectedProducts.Any())
        {
            RemoveAllSelectedProducts();
            OnSectionSelectedProductChanged();
        }

        if (!CanIncreaseProductQuantity(product, additionalQuantity))
        {
            return false;
        }

        AddProduct(product, additionalQuantity);
        OnSectionSelectedProductChanged();
        return true;
    }

    /// <summary>
    /// The page check happens inside CanIncreaseProductQuantity, which runs first. The product must
    /// belong to one of the two lists. If it is on one side, its counterpart on the other side is
    /// found by Id and raised by the same amount.
    /// </summary>
    public bool IncreaseProductQuantity(NorratecMenuFlowProduct product, int additionalQuantity = 1)
    {
        if (!CanIncreaseProductQuantity(product, additionalQuantity))
        {
            return false;
        }

        if (!AvailableProducts.Contains(product) && !SelectedProducts.Contains(product))
        {
            throw new InvalidOperationException("Cannot increase product quantity of unselected product");
        }

        if (!AvailableProducts.Contains(product))
        {
            var availableProductForProductToIncrease = GetAvailableProductById(product.Id);
            availableProductForProductToIncrease?.IncreaseQuantity(additionalQuantity);
        }

        if (!SelectedProducts.Contains(product))
        {
            var selectedProductForProductToIncrease = GetSelectedProductById(product.Id);
            selectedProductForProductToIncrease?.IncreaseQuantity(additionalQuantity);
        }

        // Each instance enforces its own maximum in IncreaseQuantity, so a counterpart that is
        // already at its maximum stays unchanged.
        product.IncreaseQuantity(additionalQuantity);
        OnSectionSelectedProductChanged();
        return true;
    }

    public void DecreaseProductQuantity(NorratecMenuFlowProduct product)
    {
        ThrowIfPageIdsNotMatch(product);
        // Going from 1 to 0 removes the pick entirely instead of leaving a zero-quantity copy in
        // the selection.
        if (product.Quantity == 1)
        {
            UnselectProduct(product);
            return;
        }

        // Passing a selected copy lowers the matching available entry, and passing the available
        // entry lowers the matching copy.
        if (!AvailableProducts.Contains(product))
        {
            DecreaseAvailableProductQuantity(product.Id);
        }

        if (!SelectedProducts.Contains(product))
        {
            var selectedProductForProductToDecrease = GetSelectedProductById(product.Id);
            selectedProductForProductToDecrease?.DecreaseQuantity(1);
        }

        product.DecreaseQuantity(1);
        OnSectionSelectedProductChanged();
    }

    public void UnselectProduct(NorratecMenuFlowProduct product)
    {
        ThrowIfPageIdsNotMatch(product);
        RemoveSelectedProduct(product);
        OnSectionSelectedProductChanged();
    }

    private void AddProduct(NorratecMenuFlowProduct product, int additionalQuantity = 1)
    {
        // When the available entry itself is passed, its quantity rises and a copy holding the new
        // quantity is added to the selection, or a copy already selected rises with it.
        if (AvailableProducts.Contains(product))
        {
            product.IncreaseQuantity(additionalQuantity);
            var selectedProduct = GetSelectedProductById(product.Id);
            if (selectedProduct is not null)
            {
                selectedProduct.IncreaseQuantity(additionalQuantity);
                return;
            }

            AddToSelectedProducts(product.Copy());
            return;
        }

        // Passing a copy whose Id has no available entry, for example an excluded product, throws
        // instead of adding it.
        var availableProduct = GetAvailableProductById(product.Id);
        if (availableProduct is null)
        {
            throw new InvalidOperationException("Cannot add product to selected products that not exist in available products");
        }

        availableProduct.IncreaseQuantity(additionalQuantity);
        // The passed copy itself becomes the selected instance. It is not copied again.
        product.IncreaseQuantity(additionalQuantity);
        AddToSelectedProducts(product);
    }

    private void AddToSelectedProducts(NorratecMenuFlowProduct product)
    {
        if (!SelectedProducts.Contains(product))
        {
            SelectedProducts.Add(product);
        }
    }

    private void RemoveAllSelectedProducts()
    {
        // ToList snapshots the collection so that items can be removed while iterating.
        foreach (var selectedProduct in SelectedProducts.ToList())
        {
            DecreaseAvailableProductQuantity(selectedProduct.Id, selectedProduct.Quantity);
            // No refresh happens here; the caller refreshes once all are removed.
            SelectedProducts.Remove(selectedProduct);
        }
    }

    /// <summary>
    /// An Id that is not available is ignored silently.
    /// </summary>
    private void DecreaseAvailableProductQuantity(long productId, int quantityToDecrease = 1)
    {
        GetAvailableProductById(productId)?.DecreaseQuantity(quantityToDecrease);
    }

    private NorratecMenuFlowProduct GetAvailableProductById(long productId)
    {
        return AvailableProducts.FirstOrDefault(product => product.Id == productId);
    }

    private NorratecMenuFlowProduct GetSelectedProductById(long productId)
    {
        return SelectedProducts.FirstOrDefault(product => product.Id == productId);
    }

    private void ThrowIfPageIdsNotMatch(NorratecMenuFlowProduct product)
    {
        if (product is null)
        {
            throw new ArgumentNullException(nameof(product), "Product cannot be null");
        }
        
        if (product.ParentPageId != PageId)
        {
            throw new ArgumentException("This product doesn't belong to this page", nameof(product));
        }
    }

    /// <summary>
    /// Raised by hand because the contents of SelectedProducts change without its property being
    /// set.
    /// </summary>
    private void RefreshProperties()
    {
        OnPropertyChanged(nameof(SelectedProducts));
        TotalPrice = SelectedProducts.Sum(product => product.TotalPrice);
        ProductsQuantity = AvailableProducts.Sum(product => product.Quantity);
        CanRemoveProducts = ProductsQuantity > 0;
        // A null minimum or maximum makes its comparison false, so that bound is ignored. With a
        // minimum of 2 and a maximum of 3, a quantity of 1 is not complete, while 2 or 3 are
        // complete.
        IsCompleted = !(ProductsQuantity < PageMinQuantity) && !(ProductsQuantity > PageMaxQuantity);
        IsAnySelected = ProductsQuantity > 0;
        // For example, a minimum of 3 with 1 picked gives 2. The value is clamped at 0 once the
        // minimum is met or when there is no minimum.
        RequiredToComplete = Math.Max(0, PageMinQuantity.GetValueOrDefault() - ProductsQuantity);
        LeftToChoose = Math.Max(0, PageMinQuantity.GetValueOrDefault() - ProductsQuantity);
        CanAddMore = CanAddMoreProducts();
    }
}
