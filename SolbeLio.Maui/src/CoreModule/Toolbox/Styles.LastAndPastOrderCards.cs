/*
 * Two positional records nested in the abstract Styles record group the look of order cards: a
 * background color, shadow, separator color, and a Style plus Color pair for each text line. As
 * records, they compare by value and can be copied with changes through with-expressions.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        public partial record LastOrderCardComponentStyle
        (
            Color BackgroundColor,
            Shadow Shadow,
            Color SeparatorColor,
            Style LastOrderTextStyle,
            Color LastOrderTextColor,
            Style PriceTextStyle,
            Color PriceTextColor,
            Style LocationTextStyle,
            Color LocationTextColor,
            Style AddressTextStyle,
            Color AddressTextColor
        );

        /// <summary>
        /// This card drops the price pair and adds order id, title, item count and total items
        /// pairs.
        /// </summary>
        public record PastOrderCardComponentStyle
        (
            Color BackgroundColor,
            Shadow Shadow,
            Color SeparatorColor,
            Style OrderIdTextStyle,
            Color OrderIdTextColor,
            Style TitleTextStyle,
            Color TitleTextColor,
            Style LocationTextStyle,
            Color LocationTextColor,
            Style AddressTextStyle,
            Color AddressTextColor,
            Style ItemsCountTextStyle,
            Color ItemsCountTextColor,
            Style TotalItemsTextStyle,
            Color TotalItemsTextColor
        );

    }
}
