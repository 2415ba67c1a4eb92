/*
 * Declares immutable positional records nested in the abstract partial record Styles, each
 * bundling the MAUI Style, Color, Shadow or font values one component takes as a single set; value
 * equality and with-expressions allow variants built from an existing set.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record ProductMenuFlowHeaderComponentStyle(
        Style TitleTextStyle,
        Color TitleTextColor,
        Style DescriptionTextStyle,
        Color DescriptionTextColor,
        Style KilojoulesTextStyle,
        Color KilojoulesTextColor,
        Color BorderColor
    );

    public record TextStyle(
        double FontSize,
        string FontFamily,
        Color FontColor,
        bool IsAllCaps
    );
    
    /// <summary>
    /// Forwards its four shared values to the TextStyle constructor and adds only BackgroundColor,
    /// so a badge style can be passed wherever a TextStyle is accepted.
    /// </summary>
    public record TabBarBadgeStyle(
        double FontSize,
        string FontFamily,
        Color FontColor,
        Color BackgroundColor,
        bool IsAllCaps
    ) : TextStyle(
        FontSize,
        FontFamily,
        FontColor,
        IsAllCaps
    );

    public record OnlineMenuItemComponentStyle(
        Color ImageBackgroundColor,
        Shadow Shadow,
        Style PriceTextStyle,
        Color PriceTextColor,
        Style NameTextStyle,
        Color NameTextColor,
        Style SoldOutTextStyle,
        Color SoldOutTextColor,
        Color SoldOutBackgroundColor
    );
    
    public record SmallRewardTileStyle(
        Color ImageBackgroundColor,
        Shadow Shadow,
        Style ExpiredTextStyle,
        Color ExpiredTextColor,
        Style NameTextStyle,
        Color NameTextColor
    );
}
