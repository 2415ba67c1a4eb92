/*
 * Pairs a discount dollar balance with optional accrual progress, which is null when absent.
 */
namespace ApiService.DTO.Member;

public class MemberDiscountDollarsModel
{
    public decimal Balance { get; set; }
    public AccrualInfoModel? AccrualInfo { get; set; }
}
