/*
 * Describes a free product issued to a member: ids, an optional PLU, a birthday flag, the issue
 * date and optional expiry date, redemption state with its date and terminal, display texts, an
 * availability template and product tags.
 */
using ApiService.DTO.Tags;

namespace ApiService.DTO.Member;

public class MemberFreeProductModel
{
    public long FreeProductId { get; set; }
    public long ProductId { get; set; }
    public long? PLU { get; set; }
    public bool IsBirthDayProduct { get; set; }
    public long MemberId { get; set; }
    public DateTime DateIssued { get; set; }
    public DateTime? ExpiryDate { get; set; }
    /// <summary>
    /// A nullable bool, so null is a third state distinct from false; check HasValue before
    /// treating it as not redeemed.
    /// </summary>
    public bool? IsRedeemed { get; set; }
    public DateTime? DateRedeemed { get; set; }
    public int? RedeemedTerminalNo { get; set; }
    public string? ProductDescription { get; set; }
    public string? POSDisplay { get; set; }
    public int? AvailabilityTemplateId { get; set; }
    public IEnumerable<TagModel>? ProductTags { get; set; }
}
