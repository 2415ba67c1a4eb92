/*
 * Nests a record with separate selected and unselected colors and text styles for a filter button,
 * plus one height shared by both states.
 */
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record FilterButtonStyle(
        Color UnselectedBackgroundColor,
        Color SelectedBackgroundColor,
        Color UnselectedTextColor,
        Color SelectedTextColor,
        Microsoft.Maui.Controls.Style UnselectedTextStyle,    
        Microsoft.Maui.Controls.Style SelectedTextStyle,
        uint ButtonHeight
    );
}
