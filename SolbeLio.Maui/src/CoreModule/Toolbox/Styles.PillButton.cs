/*
 * Declares immutable records nested in Styles that bundle colors, text styles and shape settings
 * for individual UI components. Being records, two instances holding equal values compare equal.
 */
using Microsoft.Maui.Graphics;

using Syncfusion.Maui.Buttons;

namespace SolbeLio.Maui.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Pairs a base and a highlighted text appearance, each given as a style plus a separate
        /// color.
        /// </summary>
        public record ExtendedPreparationTimeComponentStyle(Color BackgroundColor,
            Microsoft.Maui.Controls.Style BaseTextStyle, Color BaseTextColor,
            Microsoft.Maui.Controls.Style HighlightedTextStyle, Color HighlightedTextColor);

        /// <summary>
        /// Header settings come in two sets, one for choosing a card and one for adding a new card.
        /// </summary>
        public record ChoosePaymentMethodStyle(Color BackgroundColor, Color PopupBackgroundColor,
            Color HeaderBackgroundColor,
            Color ChooseCardHeaderTextColor, Microsoft.Maui.Controls.Style ChooseCardHeaderStyle,
            Color ChooseCardHeaderIconColor,
            Color AddNewCardHeaderTextColor, Microsoft.Maui.Controls.Style AddNewCardHeaderStyle,
            Color AddNewCardHeaderIconColor);

        /// <summary>
        /// Both parameters are optional, so new Border() yields a null color and zero thickness.
        /// </summary>
        public record Border(Color Color = null, double Thickness = 0);

        public partial record PillButtonStyle(Color BackgroundColor,
            Color TextColor, Microsoft.Maui.Controls.Style TextStyle,
            uint ButtonHeight, IShape ButtonShape,
            Border Border = null);
    }
}
