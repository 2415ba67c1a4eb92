/*
 * Full description of one menu flow: names, notes and descriptions; override and minimum prices;
 * giveaway settings; promotion and active flags; its pages; an optional upsell flow; stock and
 * exclusion state; energy and dietary tags; and a switch forbidding recipe customisation.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Tags;

namespace ApiService.DTO.MenuFlow;

public class MenuFlowDetailsModel
{
    public int MenuFlowId { get; set; }
    public string? MenuFlowName { get; set; }
    public decimal? OverridePrice { get; set; }
    public bool GiveAway { get; set; }
    /// <summary>
    /// The giveaway value, number limit and amount limit are each nullable and can be unset
    /// independently, while GiveAwayDiscountType and GiveAwayProductsOrder are enums that always
    /// hold a value.
    /// </summary>
    public decimal? GiveAwayValue { get; set; }
    public GiveAwayDiscountTypeEnum GiveAwayDiscountType { get; set; }
    public int? GiveAwayNumberOfProductsLimit { get; set; }
    public decimal? GiveAwayAmountLimit { get; set; }
    public GiveForFreeOrder GiveAwayProductsOrder { get; set; }
    public bool IsInPromotion { get; set; }
    public bool IsActive { get; set; }
    public string? MenuFlowDescription { get; set; }
    /// <summary>
    /// May be null; each page carries its own products and tags.
    /// </summary>
    public IEnumerable<MenuFlowPage>? Pages { get; set; }
    public int? UpsellMenuFlowId { get; set; }
    public string? MenuFlowNotes { get; set; }
    public double? StockAmount { get; set; }
    public ProductExclusionState State { get; set; }
    public decimal? Kilojoules { get; set; }
    public IEnumerable<TagModel>? DietaryTags { get; set; }
    public string? CustomerFriendlyName { get; set; }
    public string? CustomerFriendlyDescription { get; set; }
    /// <summary>
    /// DisplayMinimumPrice is a plain flag but MinimumPrice is nullable, so the flag can be true
    /// while no price is present.
    /// </summary>
    public bool DisplayMinimumPrice { get; set; }
    public decimal? MinimumPrice { get; set; }
    public bool ForbidRecipeCustomisation { get; set; }
}
