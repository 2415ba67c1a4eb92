/*
 * Turns a GenericPopupType value into the full content a generic popup needs, shows it through the
 * shared popup service and returns the popup's GenericPopupResult. ShowGenericPopupAsync builds a
 * GenericPopupNavigationModel with GetNavigationModel, which calls one static switch per field and
 * passes the popup type itself as the last field. The class keeps no state besides the injected
 * popup service, so calls are independent of one another. Supporting a new popup type means adding
 * an arm to each switch that ends in a throwing default; otherwise showing that type fails.
 */
using SolbeLio.CoreModule.Interfaces.Services;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.ViewModels;

namespace SolbeLio.CoreModule.Services
{
    public class GenericPopupService : IGenericPopupService
    {
        private readonly IPopupService _popupService;

        public GenericPopupService(IPopupService popupService)
        {
            _popupService = popupService;
        }

        public async Task<GenericPopupResult> ShowGenericPopupAsync(GenericPopupType popupType)
        {
            // The view model, navigation model and result types are fixed here, so every popup
            // type is shown by GenericPopupViewModel and differs only in the navigation model it
            // receives.
            return await _popupService.ShowPopupAsync<GenericPopupViewModel, GenericPopupNavigationModel, GenericPopupResult>(
                GetNavigationModel(popupType));
        }

        /// <summary>
        /// Arguments are evaluated left to right, so a value with no matching arm fails first in
        /// GetGenericPopupSvgLottieSource with ArgumentOutOfRangeException, before any popup is
        /// shown. Nothing here catches it, so it reaches the caller of ShowGenericPopupAsync.
        /// </summary>
        private static GenericPopupNavigationModel GetNavigationModel(GenericPopupType popupType)
        {
            return new GenericPopupNavigationModel(
                GetGenericPopupSvgLottieSource(popupType),
                GetGenericPopupTitle(popupType),
                GetGenericPopupDescription(popupType),
                GetGenericPopupAcceptButton(popupType),
                GetGenericPopupIsRightSideAcceptButton(popupType),
                GetGenericPopupDeclineButton(popupType),
                GetGenericPopupDetailsButton(popupType),
                popupType);
        }

        /// <summary>
        /// Seven types have an image; any other value, such as an integer cast to the enum, throws
        /// rather than producing a popup without artwork.
        /// </summary>
        private static ImageLottieSource GetGenericPopupSvgLottieSource(GenericPopupType popupType) =>
            popupType switch
            {
                GenericPopupType.ItemUnavailable => ImageLottiePaths.ItemUnavailablePopupImageLottieSource,
                GenericPopupType.TurnOnNotifications => ImageLottiePaths.TurnOnNotificationsPopupImageLottieSource,
                GenericPopupType.StoreClosed => ImageLottiePaths.StoreClosedPopupImageLottieSource,
                GenericPopupType.RemovePaymentMethod => ImageLottiePaths.RemovePaymentMethodPopupImageLottieSource,
                GenericPopupType.LogOut => ImageLottiePaths.LogOutPopupImageLottieSource,
                GenericPopupType.NoConnection => ImageLottiePaths.NoConnectionPopupImageLottieSource,
                GenericPopupType.CheckOutAsGuest => ImageLottiePaths.CheckoutAsGuestPopupImageLottieSource,
                _ => throw new ArgumentOutOfRangeException(nameof(popupType), popupType, null)
            };

        private static string GetGenericPopupTitle(GenericPopupType popupType) =>
            popupType switch
            {
                GenericPopupType.ItemUnavailable => TextResources.ItemUnavailableTitleText,
                GenericPopupType.TurnOnNotifications => TextResources.TurnOnNotificationsTitleText,
                GenericPopupType.StoreClosed => TextResources.StoreClosedTitleText,
                GenericPopupType.RemovePaymentMethod => TextResources.RemovePaymentMethodTitleText,
                GenericPopupType.LogOut => TextResources.LogOutTitleText,
                GenericPopupType.NoConnection => TextResources.NoConnectionTitleText,
                GenericPopupType.CheckOutAsGuest => TextResources.CheckoutAsGuestTitleText,
                _ => throw new ArgumentOutOfRangeException(nameof(popupType), popupType, null)
            };

        private static string GetGenericPopupDescription(GenericPopupType popupType) =>
            popupType switch
            {
                GenericPopupType.ItemUnavailable => TextResources.ItemUnavailableDescriptionText,
                GenericPopupType.TurnOnNotifications => TextResources.TurnOnNotificationsDescriptionText,
                GenericPopupType.StoreClosed => TextResources.StoreClosedDescriptionText,
                GenericPopupType.RemovePaymentMethod => TextResources.RemovePaymentMethodDescriptionText,
                GenericPopupType.LogOut => TextResources.LogOutDescriptionText,
                GenericPopupType.NoConnection => TextResources.NoConnectionDescriptionText,
                GenericPopupType.CheckOutAsGuest => TextResources.CheckoutAsGuestDescriptionText,
                _ => throw new ArgumentOutOfRangeException(nameof(popupType), popupType, null)
            };

        /// <summary>
        /// CheckOutAsGuest fills the accept slot with its sign-up text, while the other six types
        /// each have a dedicated accept text.
        /// </summary>
        private static string GetGenericPopupAcceptButton(GenericPopupType popupType) =>
            popupType switch
            {
                GenericPopupType.ItemUnavailable => TextResources.ItemUnavailableAcceptText,
                GenericPopupType.TurnOnNotifications => TextResources.TurnOnNotificationsAcceptText,
                GenericPopupType.StoreClosed => TextResources.StoreClosedAcceptText,
                GenericPopupType.RemovePaymentMethod => TextResources.RemovePaymentMethodAcceptText,
                GenericPopupType.LogOut => TextResources.LogOutAcceptText,
                GenericPopupType.NoConnection => TextResources.NoConnectionAcceptText,
                GenericPopupType.CheckOutAsGuest => TextResources.CheckoutAsGuestSignUpButtonText,
                _ => throw new ArgumentOutOfRangeException(nameof(popupType), popupType, null)
            };

        /// <summary>
        /// Only CheckOutAsGuest gets true; every other value yields false, including values the
        /// throwing switches reject, because this switch has no throwing arm.
        /// </summary>
        private static bool GetGenericPopupIsRightSideAcceptButton(GenericPopupType popupType) =>
            popupType switch
            {
                GenericPopupType.CheckOutAsGuest => true,
                _ => false
            };

        /// <summary>
        /// For CheckOutAsGuest the decline slot carries the log-in text, so that popup offers
        /// sign-up as accept, log-in as decline and continue as details.
        /// </summary>
        private static string GetGenericPopupDeclineButton(GenericPopupType popupType) =>
            popupType switch
            {
                GenericPopupType.ItemUnavailable => TextResources.ItemUnavailableDeclineText,
                GenericPopupType.TurnOnNotifications => TextResources.TurnOnNotificationsDeclineText,
                GenericPopupType.StoreClosed => TextResources.StoreClosedDeclineText,
                GenericPopupType.RemovePaymentMethod => TextResources.RemovePaymentMethodDeclineText,
                GenericPopupType.LogOut => TextResources.LogOutDeclineText,
                GenericPopupType.NoConnection => TextResources.NoConnectionDeclineText,
                GenericPopupType.CheckOutAsGuest => TextResources.LogInButtonText,
                _ => throw new ArgumentOutOfRangeException(nameof(popupType), popupType, null)
            };

        /// <summary>
        /// Null for every type except CheckOutAsGuest, so the navigation model receives a null
        /// details button in the other six cases.
        /// </summary>
        private static string GetGenericPopupDetailsButton(GenericPopupType popupType) =>
            popupType switch
            {
                GenericPopupType.CheckOutAsGuest => TextResources.CheckoutAsGuestContinueButtonText,
                _ => null
            };
    }
}
