/*
 * Picks the asset shown in each popup by overriding protected properties of ImageLottiePaths. Each
 * override returns an ImageLottieSource that pairs an asset name with its kind, Lottie animation
 * or plain image. These overrides are expression-bodied, so every read builds a new instance
 * rather than returning a stored one.
 */
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;

namespace LorbeBex.Maui.BrandSpecificObjects;
/// <summary>
/// BrandImageLottiePaths class.
/// </summary>
public sealed class BrandImageLottiePaths : ImageLottiePaths
{
	/// <summary>
	/// Bin.json is also used for the remove-payment-method popup, so replacing the file changes
	/// both popups.
	/// </summary>
	protected override ImageLottieSource DeleteAccountPopupImageLottieSourceInner => new("Bin.json", ImageLottieSourceType.Lottie);

	/// <summary>
	/// Location.json is shared with the confirm-change-seat popup.
	/// </summary>
	protected override ImageLottieSource OrderConfigPopupImageLottieSourceInner => new("Location.json", ImageLottieSourceType.Lottie);

	/// <summary>
	/// HelloGoodbye.json is shared with the account-deleted popup.
	/// </summary>
	protected override ImageLottieSource LogOutPopupImageLottieSourceInner => new("HelloGoodbye.json", ImageLottieSourceType.Lottie);

	protected override ImageLottieSource CheckoutAsGuestPopupImageLottieSourceInner => new("Guest.json", ImageLottieSourceType.Lottie);

	protected override ImageLottieSource ItemUnavailablePopupImageLottieSourceInner => new("Searching.json", ImageLottieSourceType.Lottie);

	protected override ImageLottieSource NoConnectionPopupImageLottieSourceInner => new("Connection.json", ImageLottieSourceType.Lottie);

	/// <summary>
	/// This is the only entry typed as Image, and its name has no .json extension, unlike the
	/// Lottie entries.
	/// </summary>
	protected override ImageLottieSource TurnOnNotificationsPopupImageLottieSourceInner => new("turnonnotificationspopupicon", ImageLottieSourceType.Image);

	protected override ImageLottieSource StoreClosedPopupImageLottieSourceInner => new("Closed.json", ImageLottieSourceType.Lottie);

	protected override ImageLottieSource RemovePaymentMethodPopupImageLottieSourceInner => new("Bin.json", ImageLottieSourceType.Lottie);

	protected override ImageLottieSource RegistrationSuccessfulPopupImageLottieSourceInner => new("Success.json", ImageLottieSourceType.Lottie);

	protected override ImageLottieSource AccountDeletedPopupImageLottieSourceInner => new("HelloGoodbye.json", ImageLottieSourceType.Lottie);

	protected override ImageLottieSource ResetPasswordEmailSentPopupImageLottieSourceInner => new("EmailSent.json", ImageLottieSourceType.Lottie);

	protected override ImageLottieSource ConfirmChangeSeatPopupSvgLottieSourceInner => new("Location.json", ImageLottieSourceType.Lottie);
}
