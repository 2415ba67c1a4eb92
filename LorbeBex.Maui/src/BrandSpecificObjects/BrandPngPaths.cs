/*
 * Supplies this brand's PNG file names by overriding protected properties of PngPaths. Several
 * overrides have no initializer, and this class declares no constructor, so they read as null.
 */
using SolbeLio.CoreModule.Toolbox;

namespace LorbeBex.Maui.BrandSpecificObjects;
/// <summary>
/// BrandPngPaths class.
/// </summary>
public sealed class BrandPngPaths : PngPaths
{
	protected override string HomeLogoInner { get; } = "header_logo.png";

	/// <summary>
	/// With no initializer, this property and the account-charge, table-ordering, wallet and
	/// slider-indicator overrides below all return null.
	/// </summary>
	protected override string WideOnboardingBackgroundImageInner { get; }

	protected override string MapMarkerInner { get; } = "map_marker.png";

	protected override string SelectedMapMarkerInner { get; } = "selected_map_marker.png";

	protected override string FavoriteMapMarkerInner { get; } = "favorite_map_marker.png";

	protected override string AccountChargeIconInner { get; }

	protected override string TableOrderingTileImageInner { get; }

	protected override string WalletLiveInPlayInner { get; }

	protected override string WalletInGameIconInner { get; }

	protected override string WalletTapToPlayIconInner { get; }

	protected override string SliderIndicatorInner { get; }

	protected override string AppLogoInner { get; } = "brand_logo.png";

	protected override string SplashScreenLogoInner { get; } = "splash_screen_logo.png";

	/// <summary>
	/// The progress-bar and pay-by-points icons share brand_image.png.
	/// </summary>
	protected override string ProgressBarIconInner { get; } = "brand_image.png";

	protected override string PayByPointsIconInner { get; } = "brand_image.png";
}
