/*
 * Table ordering scan outcomes; None is the implicit 0 and so the default.
 */
namespace SolbeLio.CoreModule.Enums;

public enum TableOrderingScannerResultType
{
    None,
    OrderStarted,
    SeatChanged
}
