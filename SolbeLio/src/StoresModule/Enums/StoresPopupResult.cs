/*
 * Outcome of the stores popup: none, or an order was started.
 */
namespace SolbeLio.StoresModule.Enums;

public enum StoresPopupResult
{
    None,
    OrderStarted
}
