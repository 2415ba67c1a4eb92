/*
 * Groups the visual settings for three order and product components into nested positional records
 * of the abstract partial record Styles: one for choosing an order type, one for choosing an order
 * time, and one for a product extras expander. Each record only holds values: MAUI Style objects
 * paired with Color values, plus border colors and stroke dash arrays for dashed borders. Each
 * positional parameter becomes an init-only property, and two instances compare equal when every
 * property is equal.
 */
using NORRATEC.Maui;
using Syncfusion.Maui.Buttons;
using System.Reactive.Linq;
using SF = Microsoft.Maui.Controls;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using SkiaSharp.Views.Maui;
using SolbeLio.Maui.CoreModule.Services;
using static Microsoft.Maui.Storage.FileSystem;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public partial record OrderConfigOrderTypeSelectionComponentStyle(
        Style NoLocationsHeadingStyle,
        Color NoLocationsHeadingTextColor,
        Style NoLocationsDescriptionStyle,
        Color NoLocationsDescriptionTextColor,
        Style OnlyCanOrderAheadHeadingStyle,
        Color OnlyCanOrderAheadHeadingTextColor,
        Style LocationsAvailableHeadingStyle,
        Color LocationsAvailableHeadingTextColor,
        Style LocationsAvailableOrderTypeDescriptionStyle,
        Color LocationsAvailableOrderTypeDescriptionSelectedTextColor,
        Color LocationsAvailableOrderTypeDescriptionTextColor,
        Color LocationsAvailableOrderTypeBackgroundSelectedColor,
        Color LocationsAvailableOrderTypeBackgroundColor,
        Color LocationsAvailableOrderTypeBorderColor,
        DoubleCollection LocationsAvailableOrderTypeBorderStrokeDashArray
        );

    /// <summary>
    /// Separate values for the selected and unselected states of the "for now" text, the "for
    /// later" style and the tile background let a view switch its look by selection alone. Unlike
    /// the other two records, this one is not partial, so no other file can add members to it.
    /// </summary>
    public record OrderConfigOrderTimeSelectionComponentStyle(
        Style OrderTimeSelectionHeadingStyle,
        Color OrderTimeSelectionHeadingTextColor,
        Style OrderTimeSelectionOrderForNowStyle,
        Color OrderTimeSelectionOrderForNowTextColor,
        Color OrderTimeSelectionOrderForNowSelectedTextColor,
        Style OrderTimeSelectionOrderForLaterStyle,
        Style OrderTimeSelectionOrderForLaterSelectedStyle,
        Color OrderTimeSelectionOrderForLaterTextColor,
        Style OrderTimeSelectionOrderForLaterSelectedTimeStyle,
        Color OrderTimeSelectionOrderForLaterSelectedTimeTextColor,
        Color OrderTimeSelectionTileBackgroundColor,
        Color OrderTimeSelectionSelectedTileBackgroundColor,
        Color OrderTimeSelectionUnselectedBorderColor,
        DoubleCollection OrderTimeSelectionBorderStrokeDashArray
    );

    public partial record ProductExtrasExpanderContainerStyle(
        Style TitleTextStyle,
        Color TitleTextColor,
        Style DescriptionTextStyle,
        Color DescriptionTextColor,
        Style CounterTextStyle,
        Color CounterTextColor,
        Color BorderColor
    );
}
