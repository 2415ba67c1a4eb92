/*
 * Two popup states; AddressesList is zero and so the default.
 */
namespace SolbeLio.ProfileModule.Enums;

public enum MyAddressesPopupState
{
    AddressesList,
    AddressSearch
}
