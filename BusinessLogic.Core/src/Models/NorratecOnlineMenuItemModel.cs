/*
 * Abstract, mostly read-only view of one online menu entry, either a plain product or a menu flow,
 * built from one of three sources: an API product response, a NorratecMenuFlow or a
 * NorratecProduct. Each protected constructor maps its source onto the same properties. Missing
 * numeric ids become 0 and missing collections become empty read-only lists. Values a source does
 * not supply keep their type defaults; for example, ProductSizeOptions stays null for a menu flow.
 * EnergyModel is the only property that can be reassigned after construction, and its setter
 * raises no change notification.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineMenu;
using ApiService.DTO.Product;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Product;
using MITAREL.Agnostics.BaseObjects;

namespace BusinessLogic.Core.Models;

public abstract class NorratecOnlineMenuItemModel : NotifyPropertyChanged

{
    //Common
    public string ProductName { get; }
    public string Description { get; }
    public decimal? Price { get; }
    public IEnumerable<DietaryTag> DietaryTags { get; }
    public NorratecCartItemType Type { get; }
    public long ProductId { get; }
    public int MenuFlowId { get; }
    public long Plu { get; }
    public int DisplayIndex { get; }
    public ProductExclusionState AvailabilityState { get; }
    public bool IsMinimumPriceVisible { get; }
    public bool HasSizingOptions { get; }
    public int MenuItemId { get; }
    public int? BrandId { get; }
    public int? PreparationTimeMinutes { get; }
    public NorratecScheduledPriceModel? ScheduledPrice { get; }
    public IEnumerable<NorratecOnlineMenuSizeOption> ProductSizeOptions { get; }
    public bool CanCustomize { get; }
    public EnergyModel? EnergyModel { get; set; }
    public long? ProductCategoryId { get; }


    protected NorratecOnlineMenuItemModel(OnlineMenuProductResponseModel onlineMenuProductResponse, int? brandId = null)
    {
        MenuItemId = onlineMenuProductResponse.Id;
        ProductName = onlineMenuProductResponse.DisplayName;
        Description = onlineMenuProductResponse.PosDescription;
        // When DisplayMinimumPrice is set, Price holds MinimumPrice instead of the regular Price,
        // and IsMinimumPriceVisible records which of the two was taken.
        Price = onlineMenuProductResponse.DisplayMinimumPrice
            ? onlineMenuProductResponse.MinimumPrice
            : onlineMenuProductResponse.Price;
        DietaryTags = onlineMenuProductResponse.DietaryTags ?? new List<DietaryTag>().AsReadOnly();
        // Absent ids and PLU become 0 rather than null, so 0 means "none" for MenuFlowId,
        // ProductId and Plu.
        MenuFlowId = onlineMenuProductResponse.MenuFlowId ?? 0;
        ProductId = onlineMenuProductResponse.ProductId ?? 0;
        ProductCategoryId = onlineMenuProductResponse.ProductCategoryId;
        Plu = onlineMenuProductResponse.Plu ?? 0;
        DisplayIndex = onlineMenuProductResponse.DisplayIndex;
        // The type is chosen from the raw nullable MenuFlowId, not the coerced value, so a
        // response with MenuFlowId 0 still counts as a MenuFlow.
        Type = onlineMenuProductResponse.MenuFlowId == null ? NorratecCartItemType.Product : NorratecCartItemType.MenuFlow;
        AvailabilityState = onlineMenuProductResponse.State;
        IsMinimumPriceVisible = onlineMenuProductResponse.DisplayMinimumPrice;
        // Only sizes with no limitations are kept; the projection is lazy and re-runs on each
        // enumeration.
        ProductSizeOptions =
            onlineMenuProductResponse.ProductSizeOptions?.Where(productSize =>
                    productSize.SizingOptionAvailability ==
                    ProductSizingOptionAvailability.NoLimitations)
                ?.Select(productSize => new NorratecOnlineMenuSizeOption(productSize)) ??
            new List<NorratecOnlineMenuSizeOption>().AsReadOnly();
        // This flag is copied straight from the response, so it can be true while
        // ProductSizeOptions is empty after the availability filter.
        HasSizingOptions = onlineMenuProductResponse.HasSizeOptions;
        BrandId = brandId;
        PreparationTimeMinutes = onlineMenuProductResponse.PreparationTimeMinutes;
        CanCustomize = onlineMenuProductResponse.CanCustomize;
        ScheduledPrice = onlineMenuProductResponse.ScheduledMenuFlowDetails != null
            ? new NorratecScheduledPriceModel(onlineMenuProductResponse.ScheduledMenuFlowDetails)
            : null;
        // If the response's EnergyModel has values, it is kept. Otherwise a new model is built
        // with MinEnergy taken from Kilojoules and the unit set to kilojoules.
        EnergyModel = onlineMenuProductResponse.EnergyModel.HasValues() ? onlineMenuProductResponse.EnergyModel : new EnergyModel{MinEnergy = onlineMenuProductResponse.Kilojoules, Unit = EnergyConversionTypeEnum.Kilojoules};
    }

    /// <summary>
    /// Both MenuItemId and MenuFlowId take menuFlow.Id. ProductId, Plu, HasSizingOptions,
    /// CanCustomize and ProductCategoryId keep their defaults.
    /// </summary>
    protected NorratecOnlineMenuItemModel(NorratecMenuFlow menuFlow, int? brandId = null)
    {
        ProductName = menuFlow.Name;
        MenuItemId = menuFlow.Id;
        MenuFlowId = menuFlow.Id;
        Description = menuFlow.Description;
        Price = menuFlow.Price;
        AvailabilityState = menuFlow.AvailabilityState;
        // ToList takes a snapshot, so later changes to the source's tag collection do not show
        // here.
        DietaryTags = menuFlow.DietaryTags?.ToList() ?? Enumerable.Empty<DietaryTag>();
        DisplayIndex = default;
        BrandId = brandId;
        Type = NorratecCartItemType.MenuFlow;
        PreparationTimeMinutes = menuFlow.PreparationTimeMinutes;
        ScheduledPrice = menuFlow.ScheduledPrice;
        EnergyModel = menuFlow.EnergyModel;
    }

    /// <summary>
    /// MenuItemId and MenuFlowId stay 0, and CanCustomize and IsMinimumPriceVisible stay false for
    /// products built this way.
    /// </summary>
    protected NorratecOnlineMenuItemModel(NorratecProduct product, int? brandId = null)
    {
        ProductName = product.Name;
        ProductId = product.Id;
        Description = product.Description;
        Plu = product.Plu;
        Price = product.Price;
        AvailabilityState = product.AvailabilityState;
        HasSizingOptions = product.HasSizingOptions;
        // Unlike the API constructor, no availability filter is applied here. The lazy Select also
        // builds new option objects on every enumeration.
        ProductSizeOptions = product.SizingOptions?.Select(sizingOption => new NorratecOnlineMenuSizeOption(sizingOption))
                             ?? new List<NorratecOnlineMenuSizeOption>().AsReadOnly();
        DietaryTags = product.DietaryTags?.ToList() ?? Enumerable.Empty<DietaryTag>();
        DisplayIndex = default;
        BrandId = brandId;
        Type = NorratecCartItemType.Product;
        PreparationTimeMinutes = product.PreparationTimeMinutes;
        ScheduledPrice = product.ScheduledPrice;
        EnergyModel = product.EnergyModel;
        ProductCategoryId = product.CategoryId;
    }
}
