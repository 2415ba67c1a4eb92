/*
 * Groups the visual settings for opening-hours, payment-method and last-order tiles into immutable
 * positional records nested in Styles, each pairing Xamarin.Forms styles with colors.
 */
#nullable enable
using PancakeView = Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

using global::Xamarin.Forms;

public abstract partial record Styles
{
    #region TileStyles

    #region BusinessService

    public record OpeningHoursTileComponentStyle(
        Style TextStyle,
        Color TextColor,
        Style SelectedTextStyle);

    /// <summary>
    /// Holds a second text style and color pair for the NotEnoughPoints case beside the regular
    /// pair.
    /// </summary>
    public record PaymentMethodTileStyle(
        Style TextStyle,
        Color TextColor,
        Style NotEnoughPointsTextStyle,
        Color NotEnoughPointsTextColor,
        Color BorderColor,
        Color BackgroundColor,
        PancakeView.DropShadow Shadow,
        Style PayByPointsImageStyle);

    public record PaymentMethodsStyle(
        Style TextStyle,
        Color TextColor,
        Style PayByPointsImageStyle);

    #endregion

    #region List.Tile

    /// <summary>
    /// Each card text gets its own style and color pair; components are init-only, so variants need
    /// a with expression.
    /// </summary>
    public record LastOrderCardComponentStyle(
    Color BackgroundColor,
    PancakeView.DropShadow Shadow,
    Color SeparatorColor,
    Style LastOrderTextStyle,
    Color LastOrderTextColor,
    Style PriceTextStyle,
    Color PriceTextColor,
    Style LocationTextStyle,
    Color LocationTextColor,
    Style AddressTextStyle,
    Color AddressTextColor);

    #endregion

    #endregion
}
