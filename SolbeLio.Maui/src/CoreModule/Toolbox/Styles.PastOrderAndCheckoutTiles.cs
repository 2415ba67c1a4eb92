/*
 * Groups styling values for past-order tiles, checkout order-configuration tiles and
 * loyalty-points count tiles. The past-order style gets a hand-written Deconstruct so callers can
 * unpack its twelve values by position in one deconstructing assignment. The two other records are
 * positional, so their constructor parameter order fixes both how they are built and how they
 * unpack.
 */
#nullable enable
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles {
    public partial record PastOrderComponentStyle {
        /// <summary>
        /// The out parameter order defines positional unpacking, so reordering it silently swaps
        /// same-typed values such as two Colors at every deconstructing call site.
        /// </summary>
        public void Deconstruct(
            out Color LocationNameTextColor, out Style LocationNameTextStyle,
            out Color DescriptionTextColor, out Style DescriptionTextStyle,
            out Color TileSurfaceColor,
            out Color OrderNumberTextColor, out Style OrderNumberTextStyle,
            out Color InnerLocationNameTextColor, out Style InnerLocationNameTextStyle,
            out Color OrderDescriptionTextColor, out Style OrderDescriptionTextStyle,
            out Color DividerColor) {
            // The this prefix is required because each out parameter shares its property's name.
            LocationNameTextColor = this.LocationNameTextColor;
            LocationNameTextStyle = this.LocationNameTextStyle;
            DescriptionTextColor = this.DescriptionTextColor;
            DescriptionTextStyle = this.DescriptionTextStyle;
            TileSurfaceColor = this.TileSurfaceColor;
            OrderNumberTextColor = this.OrderNumberTextColor;
            OrderNumberTextStyle = this.OrderNumberTextStyle;
            InnerLocationNameTextColor = this.InnerLocationNameTextColor;
            InnerLocationNameTextStyle = this.InnerLocationNameTextStyle;
            OrderDescriptionTextColor = this.OrderDescriptionTextColor;
            OrderDescriptionTextStyle = this.OrderDescriptionTextStyle;
            DividerColor = this.DividerColor;
        }
    }

    /// <summary>
    /// Its positional parameters also set its Deconstruct order and record value equality.
    /// </summary>
    public record CheckoutOrderConfigTileStyle(
        Color BackgroundColor,
        Shadow Shadow,
        Style OrderTypeDescriptionTextStyle, Color OrderTypeDescriptionTextColor,
        Style LocationTextStyle, Color LocationTextColor,
        Style DistanceToLocationTextStyle, Color DistanceToLocationTextColor,
        Color StrokeColor,
        Style PickupTimeTextStyle, Color PickupTimeTextColor,
        Style DeliveryDropOffLabelStyle, Style DeliveryDropOffLabelOptionStyle);

    /// <summary>
    /// Pairs the count text's style with its color.
    /// </summary>
    public record LoyaltyPointsCountTileStyle(
        Style TextStyle,
        Color TextColor);
}
