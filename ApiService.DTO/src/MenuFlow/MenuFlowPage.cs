/*
 * One page of a menu flow, holding quantity bounds, special price and price change rules, upsell
 * and kiosk flags, and its products and tags. It is serialised with Newtonsoft.Json.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Tags;
using Newtonsoft.Json;

namespace ApiService.DTO.MenuFlow;

public class MenuFlowPage
{
    public int PageIdentifier { get; set; }
    public int? PageNo { get; set; }
    public string? PageName { get; set; }
    public string? PageDescription { get; set; }
    /// <summary>
    /// A raw short rather than an enum, so valid values are not constrained by the type.
    /// </summary>
    public short PageMode { get; set; }
    /// <summary>
    /// Minimum and maximum quantities are nullable, so either bound may be absent.
    /// </summary>
    public int? PageMinQuantity { get; set; }
    public int? PageMaxQuantity { get; set; }
    public int SpecialPriceQuantity { get; set; }
    public decimal SpecialPrice { get; set; }
    public SpecialPriceSelectionRule SpecialPriceSelection { get; set; }
    public PriceChangeMode PriceChangeMode { get; set; }
    public decimal? PriceChangeValue { get; set; }
    public bool IsUpsell { get; set; }
    public string? UpsellText { get; set; }
    public bool HideFromKiosk { get; set; }
    public bool AutoAddItems { get; set; }
    public bool ExcludeFromGiveAway { get; set; }
    public IEnumerable<MenuFlowProduct>? Products { get; set; }
    public IEnumerable<TagModel>? UniversalTags { get; set; }

    /// <summary>
    /// Newtonsoft reads and writes this member under the key MenuflowTemplateID. Renaming the
    /// property leaves the payload unchanged, but editing the attribute text changes the key that
    /// clients see.
    /// </summary>
    [JsonProperty("MenuflowTemplateID")]
    public int? MenuFowTemplateId { get; set; }

    public DisplayGroupDisplayStyle DisplayStyle { get; set; }
}
