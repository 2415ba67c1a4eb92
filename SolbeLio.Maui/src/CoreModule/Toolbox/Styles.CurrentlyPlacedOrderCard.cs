/*
 * Declares immutable records nested in the abstract partial Styles record, each holding the visual
 * settings of one UI component. Every text element gets a Microsoft.Maui.Controls.Style paired
 * with its own Color, and the order card also carries background, shadow and divider values.
 */
namespace SolbeLio.Maui.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        public partial record CurrentlyPlacedOrderCard(
            Color BackgroundColor,
            Shadow Shadow,
            Microsoft.Maui.Controls.Style HeaderTextStyle,
            Color HeaderTextColor,
            Microsoft.Maui.Controls.Style OrderIdTextStyle,
            Color OrderIdTextColor,
            Microsoft.Maui.Controls.Style LocationTextStyle,
            Color LocationTextColor,
            Microsoft.Maui.Controls.Style DescriptionTextStyle,
            Color DescriptionTextColor,
            Microsoft.Maui.Controls.Style PickupDateTextStyle,
            Color PickupDateTextColor,
            Color DividerColor);
        /// <summary>
        /// Holds a style and color for the selected location, its friendly name and the address.
        /// </summary>
        public record OrderConfigComponentStyle(
            Microsoft.Maui.Controls.Style SelectedLocationTextStyle,
            Color SelectedLocationTextColor,
            Microsoft.Maui.Controls.Style LocationFriendlyNameTextStyle,
            Color LocationFriendlyNameTextColor,
            Microsoft.Maui.Controls.Style AddressTextStyle,
            Color AddressTextColor);
        /// <summary>
        /// Holds only title and description styling, and compares by value across all four members.
        /// </summary>
        public record PromotionTileStyle(
            Microsoft.Maui.Controls.Style TitleTextStyle,
            Color TitleTextColor,
            Microsoft.Maui.Controls.Style DescriptionTextStyle,
            Color DescriptionTextColor);
    }
}
