/*
 * Carries three decimal accrual figures: points, required points and dollars to be earned.
 */
namespace ApiService.DTO.Member;

public class AccrualInfoModel
{
    public decimal Points { get; set; }
    public decimal RequiredPoints { get; set; }
    public decimal DollarsToBeEarned { get; set; }
}
