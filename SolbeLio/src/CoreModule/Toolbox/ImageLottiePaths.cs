/*
 * Gives app code static access to popup artwork sources, while a swappable subclass decides what
 * each one is. A concrete subclass implements the protected abstract Inner properties and is
 * assigned to Current. Every static property then forwards to that instance. Current must be set
 * before any static property is read, because each one dereferences it directly.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Toolbox;

public abstract class ImageLottiePaths
{
    #region Abstract Properties

    protected abstract ImageLottieSource DeleteAccountPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource OrderConfigPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource LogOutPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource CheckoutAsGuestPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource ItemUnavailablePopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource NoConnectionPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource TurnOnNotificationsPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource StoreClosedPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource RemovePaymentMethodPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource RegistrationSuccessfulPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource AccountDeletedPopupImageLottieSourceInner { get; }

    protected abstract ImageLottieSource ResetPasswordEmailSentPopupImageLottieSourceInner { get; }

    /// <summary>
    /// Unlike the others it is named Svg, yet it is typed ImageLottieSource like every entry here,
    /// and subclasses must supply it with the rest.
    /// </summary>
    protected abstract ImageLottieSource ConfirmChangeSeatPopupSvgLottieSourceInner { get; }

    #endregion


    #region Derived Properties

    /// <summary>
    /// The single shared instance behind every static getter. It has no default, so reading any
    /// static property while it is unset throws a NullReferenceException. Replacing it changes all
    /// later lookups at once, because nothing is stored here.
    /// </summary>
    public static ImageLottiePaths Current { get; set; }

    /// <summary>
    /// Each getter resolves against Current at read time, so a caller holding on to the result will
    /// not see a later change of Current.
    /// </summary>
    public static ImageLottieSource DeleteAccountPopupImageLottieSource => Current.DeleteAccountPopupImageLottieSourceInner;

    public static ImageLottieSource OrderConfigPopupImageLottieSource => Current.OrderConfigPopupImageLottieSourceInner;

    public static ImageLottieSource LogOutPopupImageLottieSource => Current.LogOutPopupImageLottieSourceInner;

    public static ImageLottieSource CheckoutAsGuestPopupImageLottieSource => Current.CheckoutAsGuestPopupImageLottieSourceInner;

    public static ImageLottieSource ItemUnavailablePopupImageLottieSource => Current.ItemUnavailablePopupImageLottieSourceInner;

    public static ImageLottieSource NoConnectionPopupImageLottieSource => Current.NoConnectionPopupImageLottieSourceInner;

    public static ImageLottieSource TurnOnNotificationsPopupImageLottieSource => Current.TurnOnNotificationsPopupImageLottieSourceInner;

    public static ImageLottieSource StoreClosedPopupImageLottieSource => Current.StoreClosedPopupImageLottieSourceInner;

    public static ImageLottieSource RemovePaymentMethodPopupImageLottieSource => Current.RemovePaymentMethodPopupImageLottieSourceInner;

    public static ImageLottieSource RegistrationSuccessfulPopupImageLottieSource => Current.RegistrationSuccessfulPopupImageLottieSourceInner;

    public static ImageLottieSource AccountDeletedPopupImageLottieSource => Current.AccountDeletedPopupImageLottieSourceInner;

    public static ImageLottieSource ResetPasswordEmailSentPopupImageLottieSource => Current.ResetPasswordEmailSentPopupImageLottieSourceInner;

    public static ImageLottieSource ConfirmChangeSeatPopupSvgLottieSource => Current.ConfirmChangeSeatPopupSvgLottieSourceInner;

    #endregion
}
