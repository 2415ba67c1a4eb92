/*
 * Describes a loyalty product program by id, optional name and optional start and end dates, the
 * product it concerns with its description and PLU, and integer counts for validity days, purchase
 * quantity and quantity to issue.
 */
namespace ApiService.DTO.Member;

public class GetLoyaltyProductProgramBusinessModel
{
    public long Id { get; set; }
    public string? ProgramName { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public long ProductId { get; set; }
    public int DaysValid { get; set; }
    public int PurchaseQuantity { get; set; }
    public int ProductQauantityToIssue { get; set; }
    public string? ProductDescription { get; set; }
    public long PLU { get; set; }
}
