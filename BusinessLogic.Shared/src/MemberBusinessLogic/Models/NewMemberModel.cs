/*
 * Mutable struct holding the fields for registering a new member, from contact and login details
 * to consent and validation flags. Because it is a struct, assigning it or passing it by value
 * makes a copy, so setting a property on the copy leaves the original unchanged. Nullable fields
 * such as PartialMemberId, CardNo, Birthday and Sex may be absent. MobilePhoneCountryId defaults
 * to zero.
 */
using ApiService.DTO.Enums;

namespace BusinessLogic.Shared.MemberBusinessLogic.Models;

public struct NewMemberModel
{
    public long? PartialMemberId { get; set; }
    public long? CardNo { get; set; }
    public string EmailAddress { get; set; }
    public string Name { get; set; }
    public string Surname { get; set; }
    public string PostCode { get; set; }
    public string City { get; set; }
    public int? FavoriteLocationId { get; set; }
    public DateTime? Birthday { get; set; }
    public string NewPassword { get; set; }
    public string MobilePhone { get; set; }
    public int MobilePhoneCountryId { get; set; }
    public MemberSex? Sex { get; set; }
    public bool IsMarketingAccepted { get; set; }
    public bool IsSocialMediaMember { get; set; }
    public bool IsSMSMarketingAllowed { get; set; }
    public bool IsOnlineRegistered { get; set; }
    public bool IsEmailValidated { get; set; }
    public bool IsMobileValidated { get; set; }
    public string? AppleUserId { get; set; }
    public bool HasAccount { get; set; }
}
