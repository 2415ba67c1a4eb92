/*
 * Pairs a current balance with a charge amount, both decimal.
 */
namespace ApiService.DTO.Member;

public class MemberAccountChargeModel
{
    public decimal CurrentBalance { get; set; }
    public decimal ChargeAmount { get; set; }
}
