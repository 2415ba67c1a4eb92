/*
 * Result of the delivery-address selector, pairing an optional address with optional guest data.
 * Either or both may be null, so callers check each one.
 */
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces.Models;

namespace SolbeLio.OrderingModule.NavigationModels;

public readonly struct DeliveryAddressSelectorResultModel
{
    public NorratecAddressModel? Address { get; }
    public NorratecGuestDataModel? GuestData { get; }


    public DeliveryAddressSelectorResultModel(NorratecAddressModel? address, NorratecGuestDataModel? guestData)
    {
        Address = address;
        GuestData = guestData;
    }
}
