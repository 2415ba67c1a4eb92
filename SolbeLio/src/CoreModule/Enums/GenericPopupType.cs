/*
 * Kinds of generic popup, numbered from 1 so that the default 0 names none.
 * IGenericPopupService.ShowGenericPopupAsync takes one and returns a GenericPopupResult. Each
 * member's LocalizationKey attribute ties it to a key in LocalizationStrings.GenericPopup.
 */
using ApiService.Common.Interfaces.Abstractions;
using Common = SolbeLio.CoreModule.LocalizationStrings;

namespace SolbeLio.CoreModule.Enums;

public enum GenericPopupType
{
    [LocalizationKey(Common.GenericPopup.ItemUnavailableKey)]
    ItemUnavailable = 1,

    [LocalizationKey(Common.GenericPopup.TurnOnNotificationsKey)]
    TurnOnNotifications = 2,

    [LocalizationKey(Common.GenericPopup.StoreClosedKey)]
    StoreClosed = 3,

    [LocalizationKey(Common.GenericPopup.RemovePaymentMethodKey)]
    RemovePaymentMethod = 4,

    [LocalizationKey(Common.GenericPopup.LogOutKey)]
    LogOut = 5,

    [LocalizationKey(Common.GenericPopup.NoConnectionKey)]
    NoConnection = 6,

    [LocalizationKey(Common.GenericPopup.CheckOutAsGuestKey)]
    CheckOutAsGuest = 7
}
