/*
 * Nests immutable positional style records inside the partial Styles record, each grouping the
 * colors, text styles, padding or shadow for one view; as records, two instances with equal values
 * compare equal.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    public partial record ProfileTabListElementComponentStyle(Color TextColor, Style TextStyle);
    
    public record OrderSummaryCartEmptyViewStyle(Thickness ViewPadding, Color TitleTextColor, Style TitleTextStyle, Color DescriptionTextColor, Style DescriptionTextStyle);

    public record SignInSignUpTypeComponentStyle(Color BackgroundColor, Color BorderColor, Style TextStyle, Color TextColor, Thickness Bounds);

    /// <summary>
    /// Plain and selected text each have their own style and color pair.
    /// </summary>
    public record LogInSignUpTabComponentStyle(Color BackgroundColor, Shadow Shadow, Style TextStyle, Color TextColor, Style SelectedTextStyle, Color SelectedTextColor, Color BorderColor, double AmpersandTranslationY);
}
