/*
 * Scanner progress from None (0) through Scanning (1) to Scanned (2).
 */
namespace SolbeLio.CoreModule.Enums;

public enum ScannerState
{
    None = 0,
    Scanning = 1,
    Scanned = 2
}
