/*
 * Defines style records for pill-shaped buttons as nested types of the partial Styles record. The
 * outlined and small variants extend PillButtonStyle and pass null as its last constructor
 * argument. The selectable variant stands apart and holds a selected and an unselected value for
 * each colour and text style.
 */
namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public partial record PillButtonStyle;

    /// <summary>
    /// Forwards the shared values to PillButtonStyle and keeps BorderColor as its own positional
    /// property.
    /// </summary>
    public record OutlinedPillButtonStyle(
        Color? BackgroundColor,
        Color? TextColor,
        Style? TextStyle,
        uint ButtonHeight,
        IShape? ButtonShape,
        Color? BorderColor) 
        : PillButtonStyle(BackgroundColor, TextColor, TextStyle, ButtonHeight, ButtonShape, null);

    /// <summary>
    /// Holds a second set of background, text colour and text style values for its outlined look.
    /// Only the plain set reaches the base record.
    /// </summary>
    public record SmallPillButtonStyle(
        Color? BackgroundColor,
        Color? OutlinedBackgroundColor,
        Color? TextColor,
        Color? OutlinedTextColor,
        Color? BorderColor,
        Style? TextStyle,
        Style OutlinedTextStyle,
        uint ButtonHeight,
        IShape? ButtonShape) : 
        PillButtonStyle(BackgroundColor, TextColor, TextStyle, ButtonHeight, ButtonShape, null);

    /// <summary>
    /// Uses an explicit constructor rather than a positional one, so no Deconstruct method is
    /// generated. Record equality still compares all ten properties.
    /// </summary>
    public record SelectablePillButtonStyle
    {
        public SelectablePillButtonStyle(
            Color? UnselectedBackgroundColor,
            Color? SelectedBackgroundColor,
            Color? UnselectedBorderColor,
            Color? SelectedBorderColor,
            Color? UnselectedTextColor,
            Style UnselectedTextStyle,
            Color? SelectedTextColor,
            Style SelectedTextStyle,
            double StrokeDashOffset,
            DoubleCollection? StrokeDashArray)
        {
            this.UnselectedBackgroundColor = UnselectedBackgroundColor;
            this.SelectedBackgroundColor = SelectedBackgroundColor;
            this.UnselectedBorderColor = UnselectedBorderColor;
            this.SelectedBorderColor = SelectedBorderColor;
            this.UnselectedTextColor = UnselectedTextColor;
            this.UnselectedTextStyle = UnselectedTextStyle;
            this.SelectedTextColor = SelectedTextColor;
            this.SelectedTextStyle = SelectedTextStyle;
            this.StrokeDashOffset = StrokeDashOffset;
            this.StrokeDashArray = StrokeDashArray;
        }
        
        public Color? UnselectedBackgroundColor { get; init; }
        public Color? SelectedBackgroundColor { get; init; }
        public Color? UnselectedBorderColor { get; init; }
        public Color? SelectedBorderColor { get; init; }
        public Color? UnselectedTextColor { get; init; }
        /// <summary>
        /// The property is nullable even though the constructor takes a non-null Style, so a
        /// with-expression or initializer can still set it to null.
        /// </summary>
        public Style? UnselectedTextStyle { get; init; }
        public Color? SelectedTextColor { get; init; }
        public Style? SelectedTextStyle { get; init; }
        public double StrokeDashOffset { get; init; }
        public DoubleCollection? StrokeDashArray { get; init; }
    }
}
