/*
 * Selector flows, numbered from zero; SelectAddress is the default value.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum DeliveryAddressSelectorFlow
{
    SelectAddress,
    SearchAddress,
    AddLabel,
    Edit
}
