/*
 * Maps each popup of the brand to the animation or image it shows by overriding the protected
 * Inner properties of ImageLottiePaths. Every getter is an expression body, so each read builds a
 * new ImageLottieSource rather than returning a stored one. Most entries point to a JSON file
 * under Animations and are marked Lottie; one is a bare name marked Svg.
 */
using Xamarin.Forms;

namespace LorbeBex.BrandSpecificObjects
{
	using SolbeLio.CoreModule.Enums;
	using SolbeLio.CoreModule.Models;
	using SolbeLio.CoreModule.Toolbox;

	public class BrandImageLottiePaths : ImageLottiePaths
	{
  protected override ImageLottieSource DeleteAccountPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/Bin.json", ImageLottieSourceType.Lottie); }
  protected override ImageLottieSource OrderConfigPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/Location.json", ImageLottieSourceType.Lottie); }
  protected override ImageLottieSource LogOutPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/HelloGoodbye.json", ImageLottieSourceType.Lottie); }
  protected override ImageLottieSource CheckoutAsGuestPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/Guest.json", ImageLottieSourceType.Lottie); }
  protected override ImageLottieSource ItemUnavailablePopupImageLottieSourceInner { get => new ImageLottieSource("Animations/Searching.json", ImageLottieSourceType.Lottie); }
  protected override ImageLottieSource NoConnectionPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/Connection.json", ImageLottieSourceType.Lottie); }
  /// <summary>
  /// The only Svg entry: a plain resource name with no folder or extension, unlike the Lottie
  /// paths.
  /// </summary>
  protected override ImageLottieSource TurnOnNotificationsPopupImageLottieSourceInner { get => new ImageLottieSource("turnonnotificationspopupicon", ImageLottieSourceType.Svg); }
  protected override ImageLottieSource StoreClosedPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/Closed.json", ImageLottieSourceType.Lottie); }
  /// <summary>
  /// Shares Bin.json with the delete-account popup, so both removal prompts show the same
  /// animation.
  /// </summary>
  protected override ImageLottieSource RemovePaymentMethodPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/Bin.json", ImageLottieSourceType.Lottie); }
  protected override ImageLottieSource RegistrationSuccessfulPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/Success.json", ImageLottieSourceType.Lottie); }
  /// <summary>
  /// Same animation as the log-out popup.
  /// </summary>
  protected override ImageLottieSource AccountDeletedPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/HelloGoodbye.json", ImageLottieSourceType.Lottie); }
  protected override ImageLottieSource ResetPasswordEmailSentPopupImageLottieSourceInner { get => new ImageLottieSource("Animations/EmailSent.json", ImageLottieSourceType.Lottie); }
  /// <summary>
  /// Reuses Location.json, which the order-config popup also shows.
  /// </summary>
  protected override ImageLottieSource ConfirmChangeSeatPopupSvgLottieSourceInner { get => new ImageLottieSource("Animations/Location.json", ImageLottieSourceType.Lottie); }
	}
}
