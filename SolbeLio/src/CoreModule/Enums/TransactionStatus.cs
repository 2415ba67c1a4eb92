/*
 * Transaction outcomes; Unknown comes first, so an unset value reads as Unknown.
 */
namespace SolbeLio.CoreModule.Enums;

public enum TransactionStatus
{
    Unknown,
    Success,
    Failed,
    Pending
}
