/*
 * Nested records in the abstract partial Styles record group the colors, shadow and MAUI Style
 * values that theme a placed-order summary tile and a voucher-activation component. Both are
 * positional records, so every value must be supplied at construction, instances are immutable,
 * and equality compares values.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Each label takes a Color next to its Style, so text color is supplied separately from
        /// the Style.
        /// </summary>
        public record CurrentlyPlacedOrderSummaryOrderConfigTileStyle(
            Color BackgroundColor,
            Shadow Shadow,
            Color DescriptionLabelColor,
            Style DescriptionLabelStyle,
            Color LocationLabelColor,
            Style LocationLabelStyle,
            Color AddressLabelColor,
            Style AddressLabelStyle,
            Color DistanceLabelColor,
            Style DistanceLabelStyle,
            Color SeatPositionLabelColor,
            Style SeatPositionLabelStyle,
            Color TableNoLabelColor,
            Style TableNoLabelStyle,
            Color DividerColor,
            Color TotalTimeLeftLabelColor,
            Style TotalTimeLeftLabelStyle,
            Color OrderInstructionsLabelColor,
            Style OrderInstructionsLabelStyle
        );

        public partial record ActivateVoucherComponentStyle(
            Color BackgroundColor,
            Style ComponentTextStyle,
            Color TextColor,
            Color ButtonBackgroundColor,
            Color ButtonIconColor
        );
    }
}
