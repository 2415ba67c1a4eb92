/*
 * Popup outcomes numbered from zero, so an unset value reads as Canceled.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum DeliveryAddressSelectorPopupResult
{
    Canceled,
    NewAddressSet,
    NewOrderStarted,
}
