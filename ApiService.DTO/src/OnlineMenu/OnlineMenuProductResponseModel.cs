/*
 * One product entry on an online menu page. It covers price and scheduled menu flow pricing,
 * display names and quantity bounds, dietary and other tags, stock and exclusion state, size
 * options, customisation and minimum price flags, preparation time and energy data.
 */
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using ApiService.DTO.Tags;

namespace ApiService.DTO.OnlineMenu;

public class OnlineMenuProductResponseModel
{
    public int Id { get; set; }
    /// <summary>
    /// Plu, MenuFlowId and ProductId are each nullable, so an entry can carry any mix of them.
    /// </summary>
    public long? Plu { get; set; }
    public int? MenuFlowId { get; set; }
    public decimal Price { get; set; }
    public ScheduledPriceDetails ScheduledMenuFlowDetails { get; set; }
    public string DisplayName { get; set; } = null!;
    public int MinQty { get; set; }
    public int MaxQty { get; set; }
    public int DisplayIndex { get; set; }
    public long? ProductId { get; set; }
    public IEnumerable<DietaryTag>? DietaryTags { get; set; }

    /// <summary>
    /// Marked Obsolete, so any use raises a compiler warning; the attribute points to EnergyModel
    /// instead.
    /// </summary>
    [Obsolete("Please use EnergyModel instead")]
    public decimal? Kilojoules { get; set; }

    public string? PosDisplay { get; set; }
    public string? PosDescription { get; set; }
    public ProductExclusionState State { get; set; }
    public double? StockAmount { get; set; }
    public IEnumerable<TagModel>? Tags { get; set; }
    public int? ProductCategoryId { get; set; }
    public string? ExternalUrl { get; set; }
    /// <summary>
    /// ProductFamilyIds and ProductSizeOptions start null through null! until they are assigned,
    /// despite their non-nullable types.
    /// </summary>
    public IEnumerable<int> ProductFamilyIds { get; set; } = null!;
    public IEnumerable<ProductSizeOption> ProductSizeOptions { get; set; } = null!;
    public bool CanCustomize { get; set; }
    public bool HasSizeOptions { get; set; }
    public string? SizeName { get; set; }
    public bool DisplayMinimumPrice { get; set; }
    /// <summary>
    /// Non-nullable, so an unset value reads as 0 rather than null.
    /// </summary>
    public decimal MinimumPrice { get; set; }
    public int? PreparationTimeMinutes { get; set; }
    public bool IsPriceChangeMenuflow { get; set; }
    public EnergyModel? EnergyModel { get; set; }
}
