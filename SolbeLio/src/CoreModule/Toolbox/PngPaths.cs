/*
 * Provides PNG image names in two ways. Payment-brand logos and the upsell placeholder are fixed
 * file-name constants. App-specific images come from a swappable instance. A subclass implements
 * the protected abstract Inner properties and is stored in Current; each static property forwards
 * to it, so Current must be assigned before any of them is read.
 */
namespace SolbeLio.CoreModule.Toolbox;

public abstract class PngPaths
{
    #region Static Properties

    /// <summary>
    /// The backing instance for every static image property. It has no default, so while it is
    /// unset each static getter below throws a NullReferenceException.
    /// </summary>
    public static PngPaths Current { get; set; }

    /// <summary>
    /// Evaluated on every read, so assigning a different Current is picked up immediately by the
    /// next access.
    /// </summary>
    public static string HomeLogo => Current.HomeLogoInner;

    public static string AppLogo => Current.AppLogoInner;

    public static string MapMarker => Current.MapMarkerInner;

    public static string SelectedMapMarker => Current.SelectedMapMarkerInner;

    public static string FavoriteMapMarker => Current.FavoriteMapMarkerInner;

    public static string WideOnboardingBackgroundImage => Current.WideOnboardingBackgroundImageInner;

    public static string SplashScreenLogo => Current.SplashScreenLogoInner;

    public static string ProgressBarIcon => Current.ProgressBarIconInner;

    public static string AccountChargeIcon => Current.AccountChargeIconInner;

    public static string TableOrderingTileImage => Current.TableOrderingTileImageInner;

    public static string WalletLiveInPlay => Current.WalletLiveInPlayInner;

    public static string WalletInGameIcon => Current.WalletInGameIconInner;

    public static string WalletTapToPlayIcon => Current.WalletTapToPlayIconInner;

    public static string SliderIndicator => Current.SliderIndicatorInner;

    public static string PayByPointsIcon => Current.PayByPointsIconInner;

    #endregion


    #region Constants

    /// <summary>
    /// These are compile-time constants, so they stay the same whatever Current holds. They are
    /// also baked into calling assemblies when those are built, so changing one needs those callers
    /// rebuilt.
    /// </summary>
    public const string Visa = "visa_logo.png";

    public const string MasterCard = "master_card_logo.png";

    public const string AmericanExpress = "amex_logo.png";

    public const string DinersClub = "diners_club_logo.png";

    public const string Discover = "discover_logo.png";

    public const string Jcb = "jcb_logo.png";

    public const string UpsellPlaceholder = "upsell_product_icon_placeholder.png";

    public const string ApplePay = "apple_pay.png";

    public const string CheckOutWithApplePay = "check_out_with_apple_pay.png";

    public const string GooglePay = "google_pay.png";

    public const string CheckoutWithGooglePay = "check_out_with_google_pay.png";

    public const string BankTransfer = "bank_transfer.png";

    public const string PayPal = "paypal_logo.png";

    #endregion


    #region Abstract Properties

    /// <summary>
    /// Each subclass must return a file name or path here, and the matching static property passes
    /// it through unchanged.
    /// </summary>
    protected abstract string HomeLogoInner { get; }

    protected abstract string AppLogoInner { get; }

    protected abstract string MapMarkerInner { get; }

    protected abstract string SelectedMapMarkerInner { get; }

    protected abstract string FavoriteMapMarkerInner { get; }

    protected abstract string WideOnboardingBackgroundImageInner { get; }

    protected abstract string SplashScreenLogoInner { get; }

    protected abstract string ProgressBarIconInner { get; }

    protected abstract string AccountChargeIconInner { get; }

    protected abstract string TableOrderingTileImageInner { get; }

    /// <summary>
    /// The three wallet images are independent entries, and a subclass must supply each one even if
    /// it reuses a single image for all three.
    /// </summary>
    protected abstract string WalletLiveInPlayInner { get; }
    protected abstract string WalletInGameIconInner { get; }
    protected abstract string WalletTapToPlayIconInner { get; }

    protected abstract string SliderIndicatorInner { get; }

    protected abstract string PayByPointsIconInner { get; }

    #endregion
}
