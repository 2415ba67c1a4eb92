namespace SolbeLio.CoreModule.LocalizationStrings;

/// <summary>
/// Localization keys of <see cref="SolbeLio.CoreModule.Enums.GenericPopupType"/>: the stem of the
/// popup's title, description and button texts in <see cref="SolbeLio.CoreModule.Resources.TextResources"/>.
/// </summary>
public static class GenericPopup
{
    public const string ItemUnavailableKey = "ItemUnavailable";
    public const string TurnOnNotificationsKey = "TurnOnNotifications";
    public const string StoreClosedKey = "StoreClosed";
    public const string RemovePaymentMethodKey = "RemovePaymentMethod";
    public const string LogOutKey = "LogOut";
    public const string NoConnectionKey = "NoConnection";
    public const string CheckOutAsGuestKey = "CheckOutAsGuest";
}
