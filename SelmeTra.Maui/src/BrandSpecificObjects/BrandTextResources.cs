/*
 * Gives the inherited TextResources brand-specific wording by overriding its protected text
 * properties with fixed strings, each set once by its initializer.
 */
namespace SelmeTra.Maui.BrandSpecificObjects;

public sealed class BrandTextResources : SolbeLio.CoreModule.Resources.TextResources
{
    /// <summary>
    /// Custom numeric format with a group separator and up to two decimals: in an en-US culture,
    /// 1234.567 gives "$ 1,234.57" and 1234 gives "$ 1,234".
    /// </summary>
    protected override string PointsFormattedTextInner { get; } = "$ {0:#,0.##}";
    protected override string HomePageGuestWelcomeTextInner { get; } = "Choose It, Mix It, Smash It, Love It!";
    protected override string HomePageWhatsNewContainerButtonTextInner { get; } = "See more";
    protected override string OnlineMenuCategoryContainerButtonTextInner { get; } = "See more";
    protected override string MemberPointsTileCurrencyTextInner { get; } = "Reward Dollars";
    protected override string PayByPointsComponentPointsBalanceInner { get; } = "Reward Dollars";
    /// <summary>
    /// The {0} placeholder takes the amount, so 5 yields "Redeem 5 Dollars for this purchase".
    /// </summary>
    protected override string PayByPointsComponentRedeemPointsFormatInner { get; } = "Redeem {0} Dollars for this purchase";
    protected override string PayByPointsComponentMemberPointsFormatInner { get; } = "{0} $";
    protected override string SmallBalanceTileTitleTextInner { get; } = "Reward Dollars";
    /// <summary>
    /// Overridden with an empty string rather than keeping the inherited value.
    /// </summary>
    protected override string SmallBalanceTilePointsTextInner { get; } = string.Empty;
    protected override string CheckoutOrderDetailsMemberPointsTextInner { get; } = "Reward Dollars";
    protected override string CheckoutPopupOrderDetailsPointsRedeemedTextInner { get; } = "reward Dollars redeemed";
}
