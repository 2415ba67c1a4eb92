/*
 * Enums for account charge status, account provider and account type; the provider enum is
 * byte-backed, so its values must fit 0 to 255.
 */
namespace ApiService.DTO.Enums
{
    public enum AccountChargeStatus
    {
        Successful,
        Pending,
        Cancelled
    }

    public enum AccountProviderType : byte
    {
        TASK,
        Ralvefen,
    }

    public enum AccountTypeEnum
    {
        Unknown,
        Credit,
        Savings,
        Cheque,
        Gift,
        PrivateLabel
    }
}
