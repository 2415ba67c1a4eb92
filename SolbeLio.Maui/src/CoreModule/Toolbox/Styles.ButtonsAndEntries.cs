/*
 * Nested immutable records inside the abstract partial Styles record bundle colors, thicknesses
 * and MAUI Style values for radio buttons, tinted image buttons and entries; they hold data only,
 * compared by value, with no behavior.
 */
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record RadioButtonStyle(Color UncheckedColor, Color CheckedColor, Color ErrorColor);

    public record TintedImageButtonStyle(Thickness IconMargin, Color IconColor);

    public record PlaceholderEntryStyle(Style PlaceholderFontStyle,
        Style CompletedPlaceholderFontStyle,
        Color PlaceholderFontColor,
        Style InputFontStyle,
        Color InputFontColor,
        Color DisabledTextColor,
        Style PrefixTextStyle,
        Color PrefixTextColor);

    public record SimpleEntryStyle(Color UnfocusedUnderlineColor, Color FocusedUnderlineColor);
}
