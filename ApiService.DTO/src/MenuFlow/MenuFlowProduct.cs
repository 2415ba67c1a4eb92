/*
 * One product on a menu flow page, with display, pricing, quantity, schedule, stock and tag data.
 * It is serialised by Newtonsoft.Json, and several of its JSON keys differ from the C# property
 * names.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Tags;
using Newtonsoft.Json;

namespace ApiService.DTO.MenuFlow;

public class MenuFlowProduct
{
    public string? BackgroundColor { get; set; }
    public IEnumerable<TagModel>? DietaryTags { get; set; }
    public int? DisplayIndex { get; set; }
    public bool? ExcludeFromSpecialPricing { get; set; }
    public bool HasIngredients { get; set; }
    public bool HasModifiers { get; set; }
    public bool IsInstruction { get; set; }
    public decimal? Kilojoules { get; set; }
    public int? KioskAutoAddQty { get; set; }
    public int? LinksToPage { get; set; }
    public int? MaximumQuantity { get; set; }

    /// <summary>
    /// JsonProperty fixes the wire key, so this member is read and written as MenuFlowID whatever
    /// the property is called.
    /// </summary>
    [JsonProperty("MenuFlowID")]
    public int MenuFlowId { get; set; }

    public int? MinimumQuantity { get; set; }
    public decimal? OriginalPrice { get; set; }

    /// <summary>
    /// Bound to the JSON key OverridedPrice; changing the attribute text changes what clients must
    /// send and read.
    /// </summary>
    [JsonProperty("OverridedPrice")]
    public decimal? OverridenPrice { get; set; }

    public int? PageNo { get; set; }
    public int PageProductIdentifier { get; set; }
    public long Plu { get; set; }

    /// <summary>
    /// DefaultSizePlu, PriceSetupPriceLevelId and TemplateMenuFlowDataOnlyId also use the fixed
    /// JSON keys in their attributes, with ID and PLU in capitals.
    /// </summary>
    [JsonProperty("DefaultSizePLU")]
    public long? DefaultSizePlu { get; set; }

    public string? SimpleName { get; set; }

    [JsonProperty("PriceSetupPriceLevelID")]
    public int? PriceSetupPriceLevelId { get; set; }

    public int ProductCategoryId { get; set; }
    public string? ProductDescription { get; set; }
    /// <summary>
    /// ProductFamilyIds and TerminalsAssignedToSchedule are non-nullable sequences with no
    /// initialiser, so each stays null unless it is set or deserialised.
    /// </summary>
    public IEnumerable<int> ProductFamilyIds { get; set; }
    public long ProductId { get; set; }
    public string? ProductName { get; set; }
    public int? Quantity { get; set; }

    /// <summary>
    /// Bound to the JSON key SchdeduleId exactly as written; changing the attribute text would stop
    /// this value binding from payloads that use that key.
    /// </summary>
    [JsonProperty("SchdeduleId")]
    public int? ScheduleId { get; set; }

    public ProductExclusionState State { get; set; }
    public double? StockAmount { get; set; }

    [JsonProperty("TemplateMenuflowDataOnlyID")]
    public int? TemplateMenuFlowDataOnlyId { get; set; }

    public IEnumerable<int> TerminalsAssignedToSchedule { get; set; }
    public IEnumerable<TagModel>? UniversalTags { get; set; }
}
