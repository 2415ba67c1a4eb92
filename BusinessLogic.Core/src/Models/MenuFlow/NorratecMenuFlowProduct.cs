/*
 * Models one product choice on a menu-flow page: its fixed details, taken from a MenuFlowProduct,
 * plus a mutable quantity and prices. Every quantity change goes through bounds checks and then
 * RefreshProperties. That method recomputes whether more can be added, the unit price (the
 * attached customised product's total when there is one, otherwise the page price) and the line
 * total. Copies are produced by derived types through Copy.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace BusinessLogic.Core.Models.MenuFlow;

public abstract class NorratecMenuFlowProduct : NotifyPropertyChanged, INorratecProduct
{
    private decimal _unitPrice;
    private decimal _totalPrice;
    private NorratecProduct _productWithIngredients;
    private int _quantity;
    private bool _canIncreaseProductQuantity;
    public MenuFlowProduct OriginalProduct { get; }
    public long Id { get; }
    public long? CategoryId { get; }
    public long Plu { get; }
    public int ParentPageId { get; }
    public int? LinksToPage { get; }
    public string Name { get; }
    public string Description { get; }
    public IEnumerable<DietaryTag> DietaryTags { get; }
    public decimal PriceChangeValue { get; }
    public PriceChangeMode PriceChangeMode { get; }
    public bool CanCustomize { get; }
    public bool HasPriceOverride { get; }
    public ProductExclusionState ProductExclusionState { get; }
    public decimal Price { get; }
    public bool IsInstruction { get; }
    public int MinimumQuantity { get; }
    public int? MaximumQuantity { get; }
    public decimal? UpsellPrice { get; set; }
    public EnergyModel EnergyModel { get; }

    public decimal UnitPrice
    {
        get => _unitPrice;
        private set => SetProperty(ref _unitPrice, value);
    }

    public decimal TotalPrice
    {
        get => _totalPrice;
        private set => SetProperty(ref _totalPrice, value);
    }

    public NorratecProduct ProductWithIngredients
    {
        get => _productWithIngredients;
        private set => SetProperty(ref _productWithIngredients, value);
    }

    public int Quantity
    {
        get => _quantity;
        private set => SetProperty(ref _quantity, value);
    }

    public bool CanIncreaseProductQuantity
    {
        get => _canIncreaseProductQuantity;
        private set => SetProperty(ref _canIncreaseProductQuantity, value);
    }

    protected NorratecMenuFlowProduct(
        MenuFlowProduct product,
        int parentPageId,
        bool forbidRecipeCustomization,
        bool hasPriceOverride,
        PriceChangeMode priceChangeMode,
        decimal? priceChangeValue) : this(product, parentPageId, priceChangeMode, hasPriceOverride, priceChangeValue)
    {
        // Customisation requires both permission and a product that has ingredients.
        CanCustomize = !forbidRecipeCustomization && product.HasIngredients;
    }
    
    protected NorratecMenuFlowProduct(
        MenuFlowProduct product,
        int parentPageId,
        bool canCustomize,
        bool hasPriceOverride,
        PriceChangeMode priceChangeMode,
        decimal? priceChangeValue,
        NorratecProduct productWithIngredients
        ) : this(product, parentPageId, priceChangeMode, hasPriceOverride, priceChangeValue)
    {
        // Set before RefreshProperties, so UnitPrice comes from the customised product's total
        // straight away.
        ProductWithIngredients = productWithIngredients;
        CanCustomize = canCustomize;
        RefreshProperties();
    }

    private NorratecMenuFlowProduct(
        MenuFlowProduct menuFlowProduct,
        int parentPageId,
        PriceChangeMode priceChangeMode,
        bool hasPriceOverride,
        decimal? priceChangeValue
        )
    {
        OriginalProduct = menuFlowProduct;
        ParentPageId = parentPageId;
        // A negative link is treated as no link.
        LinksToPage = menuFlowProduct.LinksToPage is null or < 0 ? (int?)null : menuFlowProduct.LinksToPage;
        DietaryTags = menuFlowProduct.DietaryTags?.ToDietaryTags().ToReadOnlyList() ?? Array.Empty<DietaryTag>().ToReadOnlyList();
        // A product with an auto-add count starts with that quantity, which the page model then
        // treats as already selected.
        Quantity = menuFlowProduct.KioskAutoAddQty ?? 0;
        PriceChangeMode = priceChangeMode;
        // This must be assigned before GetPrice runs, because GetPrice reads HasPriceOverride.
        HasPriceOverride = hasPriceOverride;
        Id = menuFlowProduct.ProductId;
        CategoryId = menuFlowProduct.ProductCategoryId;
        Plu = menuFlowProduct.Plu;
        Name = menuFlowProduct.ProductName;
        Description = menuFlowProduct.ProductDescription;
        EnergyModel = new EnergyModel()
        {
            MinEnergy = menuFlowProduct.Kilojoules,
            Unit = EnergyConversionTypeEnum.Kilojoules
        };
        ProductExclusionState = menuFlowProduct.State;
        PriceChangeValue = priceChangeValue ?? 0;
        Price = GetPrice(menuFlowProduct, priceChangeMode, PriceChangeValue);
        IsInstruction = menuFlowProduct.IsInstruction;
        MinimumQuantity = menuFlowProduct.MinimumQuantity ?? 0;
        // A maximum of zero or less means no per-product limit.
        MaximumQuantity = OriginalProduct.MaximumQuantity is null or <= 0 ? null : OriginalProduct.MaximumQuantity;
        RefreshProperties();
    }
    private decimal GetPrice(MenuFlowProduct menuFlowProduct, PriceChangeMode priceChangeMode, decimal? priceChangeValue)
    {
        // In percentage mode the original price is returned when present. With no original price
        // the arithmetic yields zero.
        if (priceChangeMode == PriceChangeMode.Percentage)
        {
            var originalPrice = menuFlowProduct.OriginalPrice;
            if (originalPrice is null)
            {
                var newPrice = 0M * priceChangeValue!.Value / 100;
                return newPrice;
            }

            return originalPrice.GetValueOrDefault();
        }

        // Without an override flag, the overridden price is preferred and the original price is
        // the fallback. With the flag set, only the overridden price is used, and a missing one
        // becomes 0.
        if (!HasPriceOverride)
        {
            var overriddenPrice = menuFlowProduct.OverridenPrice;
            if (overriddenPrice is null)
            {
                var originalPrice = menuFlowProduct.OriginalPrice;
                return originalPrice.GetValueOrDefault();
            }
            
            return overriddenPrice.GetValueOrDefault();
        }

        return menuFlowProduct.OverridenPrice.GetValueOrDefault();
    }
    
    protected virtual void RefreshProperties()
    {
        CanIncreaseProductQuantity = CanIncreaseQuantity();
        UnitPrice = ProductWithIngredients?.TotalPrice ?? Price;
        // For example, a unit price of 4.50 with a quantity of 2 gives a total of 9.00.
        TotalPrice = UnitPrice * Quantity;
    }

    public bool CanDecreaseQuantity(int quantityToDecrease = 1)
    {
        var quantityAfterDecrement = Quantity - quantityToDecrease;
        return quantityAfterDecrement >= 0;
    }

    /// <summary>
    /// With a maximum of 3 and a quantity of 2, adding 1 is allowed (3 ≤ 3) but adding 2 is
    /// refused.
    /// </summary>
    public bool CanIncreaseQuantity(int additionalQuantity = 1)
    {
        if (MaximumQuantity is not null)
        {
            var possibleAddition = Quantity + additionalQuantity;
            return possibleAddition <= MaximumQuantity;
        }

        return true;
    }

    /// <summary>
    /// Bypasses the minimum and maximum checks used by the increase and decrease methods.
    /// </summary>
    public void SetQuantity(int quantity)
    {
        Quantity = quantity;
        RefreshProperties();
    }

    public void CleanQuantity()
    {
        Quantity = 0;
        RefreshProperties();
    }

    /// <summary>
    /// An increase that would pass the maximum is ignored as a whole, not capped, and the caller
    /// gets no signal.
    /// </summary>
    public void IncreaseQuantity(int additionalQuantity = 1)
    {
        if (!CanIncreaseQuantity(additionalQuantity))
        {
            return;
        }

        Quantity += additionalQuantity;
        RefreshProperties();
    }

    /// <summary>
    /// A decrease that would go below zero is ignored as a whole.
    /// </summary>
    public void DecreaseQuantity(int quantityToDecrease = 1)
    {
        if (!CanDecreaseQuantity(quantityToDecrease))
        {
            return;
        }

        Quantity -= quantityToDecrease;
        RefreshProperties();
    }

    /// <summary>
    /// The customised product can only be attached once. Later calls, or a null argument, leave the
    /// current one in place.
    /// </summary>
    public void SetProductWithIngredients(NorratecProduct productWithIngredients)
    {
        if (ProductWithIngredients is not null || productWithIngredients is null)
        {
            return;
        }
        
        ProductWithIngredients = productWithIngredients;
        RefreshProperties();
    }

    public abstract NorratecMenuFlowProduct Copy(bool clean = false);
}
