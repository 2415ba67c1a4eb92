using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

/// <summary>
/// Styles which can be used in XAML to reduce duplicities.
/// </summary>
public abstract partial record Styles
{
    /// <summary>
    /// Component of validation pending type.
    /// </summary>
    /// <param name="BackgroundColor">Background color of the component.</param>
    /// <param name="Shadow">Shadow of the border.</param>
    /// <param name="TitleTextStyle">Title text style.</param>
    /// <param name="TitleTextColor">Title text color.</param>
    /// <param name="DescriptionTextStyle">Description text style.</param>
    /// <param name="DescriptionTextColor">Description text color.</param>
    /// <param name="FirstPartTextStyle">First part of Last Updated info text style.</param>
    /// <param name="FirstPartTextColor">First part of Last Updated info text color.</param>
    /// <param name="MiddlePartTextStyle">Middle part of Last Updated info value text style.</param>
    /// <param name="MiddlePartTextColor">Middle part of Last Updated info value text color.</param>
    /// <param name="SupportTextStyle">Last Updated new line text style.</param>
    /// <param name="SupportTextColor">Last Updated new line description text color.</param>
    public record ValidationPendingComponentStyle(
        Color BackgroundColor,
        Shadow Shadow,
        Microsoft.Maui.Controls.Style TitleTextStyle,
        Color TitleTextColor,
        Microsoft.Maui.Controls.Style DescriptionTextStyle,
        Color DescriptionTextColor,
        Microsoft.Maui.Controls.Style FirstPartTextStyle,
        Color FirstPartTextColor,
        Microsoft.Maui.Controls.Style MiddlePartTextStyle,
        Color MiddlePartTextColor,
        Microsoft.Maui.Controls.Style SupportTextStyle,
        Color SupportTextColor);

    /// <summary>
    /// Description of a component showing add cash option on Checkout screen when there's no canceled payment.
    /// </summary>
    /// <param name="BackgroundColor">Background color of add cash component.</param>
    /// <param name="Shadow">Shadow of the border.</param>
    /// <param name="AddPaymentTextStyle">Cash title and description text style.</param>
    /// <param name="AddPaymentTextColor">Cash title and description texts color.</param>
    public record CheckoutPaymentsComponentStyle(
        Color BackgroundColor,
        Shadow Shadow,
        Microsoft.Maui.Controls.Style AddPaymentTextStyle,
        Color AddPaymentTextColor);

    /// <summary>
    /// Style for order summary cart price details component.
    /// </summary>
    /// <param name="DiscountRewardBackgroundColor">Discount and reward background color.</param>
    /// <param name="DiscountRewardTextColor">Discount and reward text color.</param>
    /// <param name="DiscountRewardTextStyle">Discount and reward text style.</param>
    /// <param name="DiscountRewardAppliedTextColor">Discount and reward applied text color.</param>
    /// <param name="DiscountRewardAppliedTextStyle">Discount and reward applied text style.</param>
    /// <param name="DiscountInfoOutlineButtonBorderColor">Discount info outline button border color.</param>
    /// <param name="DiscountInfoOutlineButtonTextStyle">Discount info outline button text style.</param>
    /// <param name="DiscountInfoOutlineButtonTextColor">Discount info outline button text color.</param>
    /// <param name="DiscountTextColor">Discount text color.</param>
    /// <param name="AppliedDiscountTextColor">Discount text color for applied discounts.</param>
    /// <param name="DiscountTextStyle">Discount text style.</param>
    /// <param name="SubtotalTaxTextColor">Subtotal and tax text color.</param>
    /// <param name="SubtotalTaxTextStyle">Subtotal and tax text style.</param>
    /// <param name="TotalTextColor">Total text color.</param>
    /// <param name="TotalTextStyle">Total text style.</param>
    /// <param name="SurchargeTextStyle">Surcharge text style.</param>
    /// <param name="SurchargeTextColor">Surcharge text color.</param>
    public record OrderSummaryCartPriceDetailsComponentStyle(
        Color DiscountRewardBackgroundColor,
        Color DiscountRewardTextColor,
        Microsoft.Maui.Controls.Style DiscountRewardTextStyle,
        Color DiscountRewardAppliedTextColor,
        Microsoft.Maui.Controls.Style DiscountRewardAppliedTextStyle,
        Color DiscountInfoOutlineButtonBorderColor,
        Color DiscountInfoOutlineButtonTextStyle,
        Color DiscountInfoOutlineButtonTextColor,
        Color DiscountTextColor,
        Color AppliedDiscountTextColor,
        Microsoft.Maui.Controls.Style DiscountTextStyle,
        Color SubtotalTaxTextColor,
        Microsoft.Maui.Controls.Style SubtotalTaxTextStyle,
        Color TotalTextColor,
        Microsoft.Maui.Controls.Style TotalTextStyle,
        Microsoft.Maui.Controls.Style SurchargeTextStyle,
        Color SurchargeTextColor);
}
