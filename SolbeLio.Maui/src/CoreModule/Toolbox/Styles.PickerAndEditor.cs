/*
 * Groups the colors and Style objects for a picker, a simple editor and a profile member header as
 * positional records nested in the abstract Styles record.
 */
using SolbeLio.Maui;

namespace SolbeLio.Maui.CoreModule.Toolbox;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

public abstract partial record Styles
{
    public partial record SolbeLioPickerStyle(
        Color PlaceholderTextColor,
        Style PlaceholderTextStyle,
        Color PickerTextColor,
        Color PickerTitleColor,
        Style PickerTextStyle,
        Color UnfocusedStrokeColor,
        Color FocusedStrokeColor
    );

    /// <summary>
    /// The placeholder has separate Style values for the empty and filled states but one color for
    /// both.
    /// </summary>
    public record SolbeLioSimpleEditorStyle(
        Color PlaceholderTextColor,
        Style EmptyPlaceHolderTextStyle,
        Style FilledPlaceholderTextStyle,
        Style ContentTextStyle,
        Color ContentTextColor,
        Color UnfocusedStrokeColor,
        Color FocusedStrokeColor
    );

    /// <summary>
    /// Unlike the picker and editor styles, this record has no stroke colors, only a background
    /// plus text styles and colors.
    /// </summary>
    public record ProfilePageMemberHeaderComponentStyle(
        Color BackgroundColor,
        Style MemberNameTextStyle,
        Color MemberNameTextColor,
        Style CardNumberTextStyle,
        Color CardNumberTextColor
    );
}
