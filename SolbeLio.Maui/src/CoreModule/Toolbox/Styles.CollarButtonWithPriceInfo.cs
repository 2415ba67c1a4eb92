/*
 * Nests a record pairing colors and text styles for the kilojoule and price labels.
 */
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record CollarButtonWithPriceInfoStyle(
        Color KilojoulesTextColor,
        Color PriceTextColor,
        Microsoft.Maui.Controls.Style KilojoulesTextStyle,    
        Microsoft.Maui.Controls.Style PriceTextStyle
    );
}
