/*
 * Defines immutable style bundles for button variants as records nested in Styles, each grouping
 * colors, text styles, shadow, height or corner radius. The positional records get value equality
 * and deconstruction from their parameter lists, while SmallPillButtonStyle declares init
 * properties and writes its own Deconstruct.
 */
using Xamarin.Forms.PancakeView;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// ButtonHeight is a uint, so a negative height cannot be given.
    /// </summary>
    public record CollarButtonStyle(
        DropShadow CollarShadowStyle,
        Color CollarBackgroundColor,
        Color ButtonBackgroundColor,
        Color TextColor,
        Style TextStyle,
        uint ButtonHeight,
        CornerRadius ButtonCornerRadius);
    /// <summary>
    /// Carries only the kilojoule and price text colors and styles; a collar style is not part of
    /// it.
    /// </summary>
    public record CollarButtonWithPriceInfoStyle(
        Color KilojoulesTextColor,
        Color PriceTextColor,
        Style KilojoulesTextStyle,
        Style PriceTextStyle);

    public record LinkButtonStyle(
        Color TextColor,
        Style LinkSmallTextStyle,
        Style LinkLargeTextStyle);

    public record SelectablePillButtonStyle(
        Color UnselectedBackgroundColor,
        Color SelectedBackgroundColor,
        Color UnselectedBorderColor,
        Color SelectedBorderColor,
        Color UnselectedTextColor,
        Style UnselectedTextStyle,
        Color SelectedTextColor,
        Style SelectedTextStyle);
    
    public partial record SmallPillButtonStyle : PillButtonStyle
    {
        /// <summary>
        /// Init-only, so set only in an object initializer or with-expression.
        /// </summary>
        public Color OutlinedTextColor { get; init; }
        public Color BorderColor { get; init; }
        public Style OutlinedTextStyle { get; init; }

        /// <summary>
        /// Output order is fixed; since several outputs share a type, reordering parameters would
        /// silently swap values in callers' positional deconstructions.
        /// </summary>
        public void Deconstruct(
            out Color BackgroundColor,
            out Color OutlinedBackgroundColor,
            out Color TextColor,
            out Color OutlinedTextColor,
            out Color BorderColor,
            out Style TextStyle,
            out Style OutlinedTextStyle,
            out uint ButtonHeight,
            out CornerRadius ButtonCornerRadius)
        {
            BackgroundColor = this.BackgroundColor;
            OutlinedBackgroundColor = this.OutlinedBackgroundColor;
            TextColor = this.TextColor;
            OutlinedTextColor = this.OutlinedTextColor;
            BorderColor = this.BorderColor;
            TextStyle = this.TextStyle;
            OutlinedTextStyle = this.OutlinedTextStyle;
            ButtonHeight = this.ButtonHeight;
            ButtonCornerRadius = this.ButtonCornerRadius;
        }
    }

}
