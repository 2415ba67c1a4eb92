/*
 * Start-order outcomes, numbered from zero; OrderStarted is the default value.
 */
namespace SolbeLio.HomeModule.Enums;

public enum TableOrderingStartOrderResponse
{
    OrderStarted,
    StoreClosed,
    InvalidOrderType,
    InvalidLocation
}
