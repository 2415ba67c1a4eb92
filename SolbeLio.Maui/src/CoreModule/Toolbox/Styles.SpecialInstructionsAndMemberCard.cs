/*
 * Defines immutable style records nested in the partial Styles record, each bundling the MAUI
 * Style, Color, Shadow or size values that one component reads for its look. They carry no
 * behavior, and values are supplied only through positional constructors.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Positional parameters mean all eight values must be supplied; the icon gets colors and a
    /// shadow, while title and description each pair a Style with a Color.
    /// </summary>
    public record SpecialInstructionsComponentStyle(
        Color IconBackgroundColor,
        Color IconColor,
        Shadow IconShadow,
        Style TitleTextStyle,
        Color TitleTextColor,
        Style DescriptionTextStyle,
        Color DescriptionTextColor,
        Color BorderColor
    )
    {

    }

    /// <summary>
    /// Each text element pairs a Style with its own Color, and the barcode and balance dividers
    /// take separate colors.
    /// </summary>
    public record MemberCardStyle(
        Style MemberNameTextStyle,
        Color MemberNameTextColor,
        
        Style CardNumberTextStyle,
        Color CardNumberTextColor,
        
        Style BarcodeDescriptionTextStyle,
        Color BarcodeDescriptionTextColor,
        
        Style CurrentBalanceDescriptionTextStyle,
        Color CurrentBalanceDescriptionTextColor,
        
        Style BalanceTextStyle,
        Color BalanceTextColor,

        Color BarcodeDividerColor,
        Color BalanceDividerColor
    )
    {
    }
    
    /// <summary>
    /// Holds a single double used as the tile height for narrow, single-row tiles with a picture.
    /// </summary>
    public record MenuFlowPageContentStyle(
        double NarrowTilesWithPicSingleRowTileHeight
    )
    {

    }

    public partial record RegionSearchSuggestionTileStyle(
        Style MainTextStyle,
        Color MainTextColor,
        
        Style SecondaryTextStyle,
        Color SecondaryTextColor
    )
    {

    }
}
