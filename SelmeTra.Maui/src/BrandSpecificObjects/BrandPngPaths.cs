/*
 * Gives this brand's PNG file names for the image slots that the PngPaths base class declares.
 * Each name is fixed when the instance is constructed.
 */
using SolbeLio.CoreModule.Toolbox;

namespace SelmeTra.Maui.BrandSpecificObjects;

public sealed class BrandPngPaths : PngPaths
{
    protected override string HomeLogoInner { get; } = "home_logo.png";
    protected override string MapMarkerInner { get; } = "map_marker.png";
    protected override string SelectedMapMarkerInner { get; } = "selected_map_marker.png";
    protected override string FavoriteMapMarkerInner { get; } = "favorite_map_marker.png";
    /// <summary>
    /// Points at the same file as the home logo, so both slots always show one image.
    /// </summary>
    protected override string AppLogoInner { get; } = "home_logo.png";
    protected override string SplashScreenLogoInner { get; } = "splash_screen_logo.png";

    /// <summary>
    /// This property and the six from AccountChargeIconInner onward have no initializer, so they
    /// stay null and this brand names no file for them.
    /// </summary>
    protected override string WideOnboardingBackgroundImageInner { get; }

    protected override string ProgressBarIconInner { get; } = "small_logo_icon.png";
    protected override string PayByPointsIconInner { get; } = "small_logo_icon.png";
    protected override string AccountChargeIconInner { get; }
    protected override string TableOrderingTileImageInner { get; }
    protected override string WalletLiveInPlayInner { get; }
    protected override string WalletInGameIconInner { get; }
    protected override string WalletTapToPlayIconInner { get; }
    protected override string SliderIndicatorInner { get; }
}
