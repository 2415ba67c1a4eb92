/*
 * Tells whether adding to the platform's wallet succeeded or failed.
 */
namespace NORRATEC.Interfaces.Enums;

public enum AddToPlatformWalletResult
{
    Success,
    Error
}
