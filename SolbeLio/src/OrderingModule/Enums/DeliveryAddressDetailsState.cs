/*
 * Address details states, numbered from zero; Default is the default value.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum DeliveryAddressDetailsState
{
    Default,
    Search,
    AddNew,
    Edit,
    Select
}
