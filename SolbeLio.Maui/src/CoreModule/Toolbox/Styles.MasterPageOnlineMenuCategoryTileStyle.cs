/*
 * Bundles a tile's background, text color, optional shadow and optional text style into one value.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record MasterPageOnlineMenuCategoryTileStyle(
        Color BackgroundColor,
        
        Shadow? Shadow,
        
        Color TextColor,
        
        Style? TextStyle);
}
