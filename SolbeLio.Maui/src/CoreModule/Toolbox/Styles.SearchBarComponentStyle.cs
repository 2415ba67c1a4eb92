/*
 * Adds two nested positional records to the partial Styles record, each holding Style and Color
 * values for typed text and placeholder text.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record SearchBarComponentStyle(Style TextStyle,
        Color TextColor,
        Color PlaceholderColor,
        Color CloseIconColor,
        Style PlaceholderStyle);

    /// <summary>
    /// Has the same members as SearchBarComponentStyle except CloseIconColor, yet it is a separate
    /// type, so neither record can be passed where the other is expected.
    /// </summary>
    public record AddressSearchBarComponentStyle(Style TextStyle,
        Color TextColor,
        Color PlaceholderColor,
        Style PlaceholderStyle);
}
