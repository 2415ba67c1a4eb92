/*
 * Records one account charge for a member: the card number, the cost, the charge status and the
 * payment token Guid.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.Member;

public class MemberAccountAuditModel
{
    public long MemberId { get; set; }
    public long MemberCardNumber { get; set; }
    public decimal Costs { get; set; }
    public AccountChargeStatus AccountChargeStatus { get; set; }
    public Guid PaymentToken { get; set; }
}
