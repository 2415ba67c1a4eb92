/*
 * Payment method tile modes: Select is the default 0, and Remove is 1.
 */
namespace SolbeLio.CoreModule.Enums;

public enum PaymentMethodTileType
{
    Select = 0,
    Remove = 1
}
