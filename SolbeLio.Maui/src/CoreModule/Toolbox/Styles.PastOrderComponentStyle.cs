using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Inner location and order description have their own colour and style, separate from the
    /// outer location name and description. Text styles may be null, colours not. Equality,
    /// deconstruction and copying follow this parameter order, so reordering breaks positional
    /// callers.
    /// </summary>
    public partial record PastOrderComponentStyle(
        Color LocationNameTextColor,
        
        Style? LocationNameTextStyle,
        
        Color DescriptionTextColor,
        
        Style? DescriptionTextStyle,
        
        Color TileSurfaceColor,
        
        Color OrderNumberTextColor,
        
        Style? OrderNumberTextStyle,
        
        Color InnerLocationNameTextColor,
        
        Style? InnerLocationNameTextStyle,
        
        Color OrderDescriptionTextColor,
        
        Style? OrderDescriptionTextStyle,
        
        Color DividerColor);
}
