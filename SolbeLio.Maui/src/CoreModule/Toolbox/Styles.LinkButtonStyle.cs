/*
 * Nests a record with one text color shared by a link button's small and large text styles.
 */
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public record LinkButtonStyle(
        Color TextColor,
        Microsoft.Maui.Controls.Style LinkSmallTextStyle,    
        Microsoft.Maui.Controls.Style LinkLargeTextStyle
    );
}
