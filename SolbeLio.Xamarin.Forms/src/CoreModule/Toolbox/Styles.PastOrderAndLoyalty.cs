/*
 * Declares immutable style bundles (colors, text styles, shadows, padding) for past-order,
 * checkout order-configuration and loyalty or rewards components, nested in the Styles record. The
 * positional records get their init-only properties, constructor and Deconstruct from their
 * parameter lists, so parameter order is their contract. PastOrderComponentStyle instead spells
 * out a Deconstruct that returns its twelve values in a fixed order.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        public partial record PastOrderComponentStyle
        {
           
            /// <summary>
            /// Init-only, so it can be set only in an object initializer or with-expression and
            /// stays fixed afterwards.
            /// </summary>
            public Style OrderDescriptionTextStyle { get; init; }

            public Color DividerColor { get; init; }

            /// <summary>
            /// Positional deconstruction binds by this out-parameter order, so reordering
            /// same-typed neighbours still compiles but silently swaps values at every call site.
            /// </summary>
            public void Deconstruct(out Color LocationNameTextColor, out Style LocationNameTextStyle, out Color DescriptionTextColor, out Style DescriptionTextStyle, out Color TileSurfaceColor, out Color OrderNumberTextColor, out Style OrderNumberTextStyle, out Color InnerLocationNameTextColor, out Style InnerLocationNameTextStyle, out Color OrderDescriptionTextColor, out Style OrderDescriptionTextStyle, out Color DividerColor)
            {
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
        /// Several adjacent parameters share a type, so swapping two Color or Style arguments in a
        /// call still compiles.
        /// </summary>
        public record CheckoutOrderConfigTileStyle(Color BackgroundColor, DropShadow Shadow, Style OrderTypeDescriptionTextStyle, Color OrderTypeDescriptionTextColor, Style LocationTextStyle, Color LocationTextColor, Style DistanceToLocationTextStyle, Color DistanceToLocationTextColor, Color StrokeColor, Style PickupTimeTextStyle, Color PickupTimeTextColor, Style SelectedTableTextStyle, Color SelectedTableTextColor);
        /// <summary>
        /// Records compare by value, so two instances holding the same Style instance and equal
        /// colors are equal.
        /// </summary>
        public record LoyaltyPointsCountTileStyle(Style TextStyle, Color TextColor);
        public partial record SmallRewardsStatusComponentStyle(Color BackgroundColor,DropShadow Shadow, Thickness Padding, Style TitleTextStyle, Color TitleTextColor, Style RewardsTextStyle, Color RewardsTextColor, Color BadgeColor, Style BadgeTextStyle, Color BadgeTextColor);
        
    }
}
