using CommunityToolkit.Maui.Core.Views;
using Microsoft.Maui.Graphics;
using SolbeLio.Maui.FeatureModule.UserInterface.Controls.Customized;

namespace SolbeLio.Maui.CoreModule.Toolbox;

/// <summary>
/// Only a container for the nested style records; being abstract, it is never created itself, so
/// callers name the nested types, such as Styles.FilterButtonStyle.
/// </summary>
public abstract record Styles
{
    /// <summary>
    /// Records compare by value, so two styles with equal colours, text styles and height are
    /// equal.
    /// </summary>
    public record FilterButtonStyle(Color UnselectedBackgroundColor,
        Color SelectedBackgroundColor,
        Color UnselectedTextColor,
        Color SelectedTextColor,
        Style UnselectedTextStyle,
        Style SelectedTextStyle,
        uint ButtonHeight);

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

    public record PasswordEntryStyle(Color UnfocusedUnderlineColor,
        Color FocusedUnderlineColor,
        Color ErrorUnderlineColor,
        Color ErrorTextColor,
        Style ErrorTextStyle);
}
