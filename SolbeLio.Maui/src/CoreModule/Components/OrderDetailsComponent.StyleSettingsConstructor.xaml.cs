/*
 * Styles the order details view once its XAML has loaded. The constructor places the header and
 * footer grids inside the internal grid, then reads each style and color from the order-details
 * section of the configured style settings and assigns it to a named element. It works through the
 * header, discount, breakdown and footer elements in that order. It also picks the total-to-pay
 * caption from two texts, depending on whether the order is past. Every lookup goes through
 * ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle, so that one settings object
 * decides the look of every element set here.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Services;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class OrderDetailsComponent : ContentView
{
    /// <summary>
    /// Applies styling and initial captions in code instead of in markup, so the view depends on
    /// the configuration provider being usable while it is being constructed.
    /// </summary>
    public OrderDetailsComponent()
    {
        // Must come first: the named fields used below are created by XAML loading, so touching
        // them before this call would reach fields that are still null.
        this.InitializeComponent();
        this.internalGrid.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.InternalGridStyle;
        // Grid.Add takes the column before the row. The header grid lands in column 0, row 0 and
        // the footer grid in column 0, row 1, which stacks the footer under the header.
        this.internalGrid.Add(this.tableHeaderGrid, 0, 0);
        this.internalGrid.Add(this.footerGrid, 0, 1);

        // The loyalty border and button only get styles here; none of their content is set in this
        // constructor.
        this.loyaltyMessageBorder.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.LoyaltyMessageBorderStyle;
        this.loyaltyMessageButton.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.LoyaltyMessageButtonStyle;

        //Table header
        this.locationNameLabel.Text = this.OnlineOrder?.Distributor?.Name;
        // The text assigned just before uses null-conditional access, so a missing order or
        // distributor leaves the label text null instead of throwing.
        this.locationNameLabel.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.LocationNameTextStyle;
        
        // The style is assigned first and BackgroundColor afterwards as a local value, which in
        // MAUI overrides any BackgroundColor setter inside the style. The same pattern with the
        // shared BorderColor repeats for each border below.
        this.locationBorder.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.LocationBorderStyle;
        this.locationBorder.BackgroundColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.BorderColor;

        //Discounts
        this.discountsExpander.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountsExpanderStyle;
        
        this.discountBorder.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountBorderStyle;
        this.discountBorder.BackgroundColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.BorderColor;
        // The discount title and value labels get the same style and color, so the pair reads as
        // one line.
        this.discountLabel.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountTextStyle;
        this.discountLabel.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountTextColor;
        
        this.discountValueLabel.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountTextStyle;
        this.discountValueLabel.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountTextColor;
        
        // The JalriLor discount border follows the border pattern, and its earn-points labels
        // reuse the discount text style and color rather than having their own.
        this.discountJalriLorBorder.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountJalriLorBorderStyle;
        this.discountJalriLorBorder.BackgroundColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.BorderColor;
        this.labelEarnPointsRequirement.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountTextStyle;
        this.labelEarnPointsRequirement.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountTextColor;
        this.textEarnPoints.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountTextStyle;
        this.textEarnPoints.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.DiscountTextColor;
        
        //Menu flow breakdown
        this.menuFlowSectionExpander.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.MenuFlowSectionExpanderStyle;
        
        // The table separators use the same BorderColor as the borders, so row lines and section
        // borders match.
        this.breakdownTableView.SeparatorColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.BorderColor;

        //Footer
        this.footerGrid.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.FooterGridStyle;

        // The subtotal border and its title and value labels follow the same
        // style-then-local-color order as the discount section.
        this.subtotalBorder.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.SubtotalBorderStyle;
        this.subtotalBorder.BackgroundColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.BorderColor;
        this.labelSubtotalTitle.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.SubtotalTextStyle;
        this.labelSubtotalTitle.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.SubtotalTextColor;
        this.labelSubtotalValue.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.SubtotalTextStyle;
        this.labelSubtotalValue.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.SubtotalTextColor;

        // The tip value and title labels are independent elements, so setting the value before the
        // title changes nothing.
        this.labelTipValue.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TipTextStyle;
        this.labelTipValue.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TipTextColor;
        this.labelTipTitle.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TipTextStyle;
        this.labelTipTitle.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TipTextColor;

        // The points-redeemed label and its holder share one style and color pair.
        this.labelSumPointsRedeemed.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PointsRedeemedTextStyle;
        this.labelSumPointsRedeemed.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PointsRedeemedTextColor;
        this.holderSumPointsRedeemed.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PointsRedeemedTextStyle;
        this.holderSumPointsRedeemed.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PointsRedeemedTextColor;

        // The JalriLor-redeemed holder and label use their own style and color keys, kept separate
        // from the points-redeemed ones.
        this.holderSumJalriLorRedeemed.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.JalriLorRedeemedTextStyle;
        this.holderSumJalriLorRedeemed.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.JalriLorRedeemedTextColor;
        this.labelSumJalriLorRedeemed.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.JalriLorRedeemedTextStyle;
        this.labelSumJalriLorRedeemed.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.JalriLorRedeemedTextColor;

        this.totalBorder.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalBorderStyle;
        this.totalBorder.BackgroundColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.BorderColor;
        this.labelTotalTitle.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalTextStyle;
        this.labelTotalTitle.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalTextColor;
        this.labelTotalValue.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalTextStyle;
        this.labelTotalValue.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalTextColor;

        // This runs once, so the caption reflects IsPastOrder as it stands while the constructor
        // runs. For example, if it is true here, the completed-order text is shown.
        this.labelTotalToPay.Text = this.IsPastOrder ? this.NeedsToPayAmountNowTextCompleted : this.NeedsToPayAmountNowText;
        this.labelTotalToPay.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalToPayTextStyle;
        this.labelTotalToPay.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalToPayTextColor;
        this.labelTotalToPayValue.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalToPayTextStyle;
        this.labelTotalToPayValue.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalToPayTextColor;
        // The two JalriLor balance messages share the PaidWith style and color.
        this.purchaseExceedsJalriLorBalanceTextLabel.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PaidWithTextStyle;
        this.purchaseExceedsJalriLorBalanceTextLabel.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PaidWithTextColor;
        this.jalriLorBalanceResultingInPaymentTextLabel.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PaidWithTextStyle;
        this.jalriLorBalanceResultingInPaymentTextLabel.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PaidWithTextColor;
        // The error label also uses the PaidWith style but takes TotalToPayErrorTextColor, so only
        // its color marks it as an error.
        this.totalToPayExceedsError.Style = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.PaidWithTextStyle;
        this.totalToPayExceedsError.TextColor = this.ConfigurationProvider.StyleSettings.OrderDetailsComponentStyle.TotalToPayErrorTextColor;

    }
}
