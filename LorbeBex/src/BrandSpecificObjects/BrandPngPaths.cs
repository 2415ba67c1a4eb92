/*
 * Names the brand's PNG files by overriding the protected Inner string properties of PngPaths.
 * Properties with an initializer return that fixed file name, and those without one return null,
 * the default for a string auto-property.
 */
using SolbeLio.CoreModule.Toolbox;

namespace LorbeBex.BrandSpecificObjects
{
	public class BrandPngPaths : PngPaths
	{
		/// <summary>
		/// Holds the same name as SplashScreenLogoInner, but as a compile-time constant that can be
		/// read without an instance.
		/// </summary>
		public const string SplashScreenLoadingLogo = "SplashScreenLogo.png";

		protected override string WideOnboardingBackgroundImageInner { get; }
		protected override string HomeLogoInner { get; } = "BrandLogo.png";
		protected override string MapMarkerInner { get; } = "MapMarker.png";
		protected override string SelectedMapMarkerInner { get; } = "SelectedMapMarker.png";
		protected override string FavoriteMapMarkerInner { get; } = "FavoriteMapMarker.png";
		protected override string AppLogoInner { get; } = "BrandLogo.png";
		protected override string AccountChargeIconInner { get; }
		protected override string SplashScreenLogoInner { get; } = "SplashScreenLogo.png";
		protected override string TableOrderingTileImageInner { get; }
		protected override string OnlineOrderingMenuEmptyIconInner { get; } = "OnlineOrderingMenuEmptyIcon.png";
		/// <summary>
		/// The progress bar and pay-by-points icons share one brand image; the home and app logos
		/// likewise share BrandLogo.png.
		/// </summary>
		protected override string ProgressBarIconInner { get; } = "BrandImage.png";
		protected override string PayByPointsIconInner { get; } = "BrandImage.png";
		protected override string WalletLiveInPlayInner { get; }
		protected override string WalletInGameIconInner { get; }
		protected override string WalletTapToPlayIconInner { get; }
		protected override string SliderIndicatorInner { get; }
	}
}
