/*
 * Tracks one member's progress in one loyalty product program, keyed by member id, card number and
 * program id. The program name, product description and PLU are carried alongside;
 * ProductIssuedCount is nullable while CurrentProductCount is not.
 */
namespace ApiService.DTO.Member;

public class LoyaltyProductProgramTrackingModel
{
    public long Id { get; set; }
    public long MemberId { get; set; }
    public long MemberCardNumber { get; set; }
    public long LoyaltyProductProgramId { get; set; }
    public int CurrentProductCount { get; set; }
    public long? ProductIssuedCount { get; set; }
    public string? ProgramName { get; set; }
    public string? ProductDescription { get; set; }
    public long PLU { get; set; }
}
