/*
 * Scanner states, numbered from zero; None is the default value.
 */
namespace SolbeLio.HomeModule.Enums
{
    public enum TableOrderingScannerState
    {
        None,
        LocationNotSet,
        Scanning,
        Loading,
        Scanned,
        EnterTableNumber
    }
}
