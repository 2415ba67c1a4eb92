/*
 * Carries a member account's available and current balances as decimals.
 */
namespace ApiService.DTO.Member;

public class MemberAccountBalanceModel
{
    public decimal AvailableBalance { get; set; }
    public decimal CurrentBalance { get; set; }
}
