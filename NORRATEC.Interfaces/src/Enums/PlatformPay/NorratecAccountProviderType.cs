/*
 * Names the two account provider kinds, stored in one byte as 0 and 1.
 */
namespace NORRATEC.Interfaces.Enums.PlatformPay;

public enum NorratecAccountProviderType : byte
{
    TASK = 0,
    Ralvefen = 1
}
