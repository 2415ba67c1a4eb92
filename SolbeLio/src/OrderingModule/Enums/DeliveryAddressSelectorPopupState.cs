/*
 * Selector popup states, numbered from zero; AddressEditor is the default value.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum DeliveryAddressSelectorPopupState
{
    AddressEditor,
    CheckNewAddress,
    AddressWithinDeliveryRadius,
    AddressOutOfDeliveryRadius
}
