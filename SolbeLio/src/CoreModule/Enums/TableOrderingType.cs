/*
 * Table ordering scan purposes passed to ITableOrderingService; StartOrder is the implicit 0.
 */
namespace SolbeLio.CoreModule.Enums;

public enum TableOrderingType
{
    StartOrder,
    ChangeSeat,
    ChangeSeatInPlacedOrder
}
