/*
 * Chooses, for each popup slot that the ImageLottiePaths base declares, which asset this brand
 * shows and whether that asset is a Lottie animation or a static image. Each value is a get-only
 * auto-property initializer, so it is built once when the instance is created and never changes
 * afterwards.
 */
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;

namespace SelmeTra.Maui.BrandSpecificObjects;

public sealed class BrandImageLottiePaths : ImageLottiePaths
{
    /// <summary>
    /// The remove-payment-method popup below also uses Bin.json, so replacing this file changes
    /// both popups.
    /// </summary>
    protected override ImageLottieSource DeleteAccountPopupImageLottieSourceInner { get; } =
        new("Bin.json", ImageLottieSourceType.Lottie);

    protected override ImageLottieSource OrderConfigPopupImageLottieSourceInner { get; } =
        new("Location.json", ImageLottieSourceType.Lottie);

    /// <summary>
    /// The account-deleted popup also uses HelloGoodbye.json.
    /// </summary>
    protected override ImageLottieSource LogOutPopupImageLottieSourceInner { get; } =
        new("HelloGoodbye.json", ImageLottieSourceType.Lottie);

    protected override ImageLottieSource CheckoutAsGuestPopupImageLottieSourceInner { get; } =
        new("Guest.json", ImageLottieSourceType.Lottie);

    protected override ImageLottieSource ItemUnavailablePopupImageLottieSourceInner { get; } =
        new("Searching.json", ImageLottieSourceType.Lottie);

    protected override ImageLottieSource NoConnectionPopupImageLottieSourceInner { get; } =
        new("Connection.json", ImageLottieSourceType.Lottie);

    /// <summary>
    /// This is the only entry of type Image rather than Lottie, and its path has no .json
    /// extension.
    /// </summary>
    protected override ImageLottieSource TurnOnNotificationsPopupImageLottieSourceInner { get; } =
        new("turnonnotificationspopupicon", ImageLottieSourceType.Image);

    protected override ImageLottieSource StoreClosedPopupImageLottieSourceInner { get; } =
        new("Closed.json", ImageLottieSourceType.Lottie);

    protected override ImageLottieSource RemovePaymentMethodPopupImageLottieSourceInner { get; } =
        new("Bin.json", ImageLottieSourceType.Lottie);

    protected override ImageLottieSource RegistrationSuccessfulPopupImageLottieSourceInner { get; } =
        new("Success.json", ImageLottieSourceType.Lottie);

    protected override ImageLottieSource AccountDeletedPopupImageLottieSourceInner { get; } =
        new("HelloGoodbye.json", ImageLottieSourceType.Lottie);

    protected override ImageLottieSource ResetPasswordEmailSentPopupImageLottieSourceInner { get; } =
        new("EmailSent.json", ImageLottieSourceType.Lottie);

    /// <summary>
    /// Reuses Location.json, the asset of the order-config popup, with the Lottie source type.
    /// </summary>
    protected override ImageLottieSource ConfirmChangeSeatPopupSvgLottieSourceInner { get; } =
        new("Location.json", ImageLottieSourceType.Lottie);
}
