/*
 * Groups immutable positional style records nested in the partial Styles record, one per UI
 * component: a gift-card top-up tile, a logged-out profile prompt, a splash screen page and an
 * address suggestion tile. They only carry values; nothing here applies them.
 */
namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    #region Expandable List Item

    /// <summary>
    /// Each text part pairs a Style with its own Color, so color varies apart from the shared text
    /// style.
    /// </summary>
    public record TopUpWithGiftCardTileStyle(
        Color BackgroundColor,
        Style CardNumberTextStyle,
        Color CardNumberTextColor,
        Style CardBalanceTextStyle,
        Color CardBalanceTextColor,
        Style BalanceTextStyle,
        Color BalanceTextColor);


    #endregion

    #region Profile

    public record ProfileNotLoggedInComponentStyle(
        IShape ImageShape,
        Style TextStyle,
        Color TextColor);

    #endregion

    #region Splashscreen

    /// <summary>
    /// Indicator colors separate the current page's marker from the others.
    /// </summary>
    public record SplashScreenPageStyle(
        Color InitialViewBackgroundColor,
        Color ContentBackgroundColor,
        Style ContentHeaderTextStyle,
        Color ContentHeaderTextColor,
        Style ContentDescriptionTextStyle,
        Color ContentDescriptionTextColor,
        Color IndicatorUnselectedColor,
        Color IndicatorSelectedColor,
        Aspect ImageAspect);

    #endregion

    #region Autocomplete address
        
    /// <summary>
    /// SelectedBackgroundColor is the only background given here.
    /// </summary>
    public record AddressSuggestionTileStyle(
        Color SelectedBackgroundColor,
        Style NameLabelStyle,
        Color NameLabelColor,
        Style StreetDescriptionLabelStyle,
        Color StreetDescriptionLabelColor,
        Style CityDescriptionLabelStyle,
        Color CityDescriptionLabelColor);

    #endregion
}
