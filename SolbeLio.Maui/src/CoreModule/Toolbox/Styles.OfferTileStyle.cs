/*
 * Groups one offer tile's colors, optional shadow and optional text styles for its image, surface,
 * title, description and band.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Positional record: instances holding equal values compare equal.
    /// </summary>
    public record OfferTileStyle(
        Color ImageBackgroundColor,
        
        Shadow? Shadow,
        
        Color SurfaceColor,
        
        Color TitleTextColor,
        
        Style? TitleTextStyle,
        
        Color DescriptionTextColor,
        
        Style? DescriptionTextStyle,
        
        Color BandColor,
        
        Color BandTextColor,
        
        Style? BandTextStyle);
}
