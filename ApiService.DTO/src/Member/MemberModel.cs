/*
 * Full member record: names, card number, group, account balance and limit, company and address,
 * phones and email, tax and bank details, points and discount, status flags, tier, birthday and
 * sex, creation and change dates, venue, clerk, event system data, marketing consents,
 * verification code, validation flags and an Apple user id.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.Member;

public class MemberModel
{
    public long MemberId { get; set; }
    /// <summary>
    /// MemberName, MemberSurname, MemberGroup and VerificationCode are non-nullable strings
    /// initialised with null!, so each holds null until it is set.
    /// </summary>
    public string MemberName { get; set; } = null!;
    public string MemberSurname { get; set; } = null!;
    public string? MemberCardNumber { get; set; }
    public int MemberGroupId { get; set; }
    public string MemberGroup { get; set; } = null!;
    public decimal AccountBalance { get; set; }
    public string? CompanyName { get; set; }
    public string? StreetAddress { get; set; }
    public string? StreetAddress2 { get; set; }
    public string? PostCode { get; set; }
    public string? EmailAddress { get; set; }
    public string? City { get; set; }
    public string? State { get; set; }
    public string? HomePhone { get; set; }
    public string? MobilePhone { get; set; }
    public string? ABN { get; set; }
    public string? BankName { get; set; }
    public string? BankAccountName { get; set; }
    public decimal? BankAccountNumber { get; set; }
    public bool ShowCompanyName { get; set; }
    public bool HasAccount { get; set; }
    /// <summary>
    /// MemberPoints and PercentageDiscount are double, while AccountBalance and AccountLimit are
    /// decimal; mixing them needs explicit casts.
    /// </summary>
    public double MemberPoints { get; set; }
    public decimal AccountLimit { get; set; }
    public double PercentageDiscount { get; set; }
    public bool IsActive { get; set; }
    public bool IsFinancial { get; set; }
    /// <summary>
    /// A plain int here, whereas MemberAuthData.TierId is int?, so mapping from that needs a
    /// default for null.
    /// </summary>
    public int TierId { get; set; }
    public DateTime? Birthday { get; set; }
    /// <summary>
    /// Sex is a free string while SexId holds the MemberSex enum; nothing in this class ties the
    /// two together.
    /// </summary>
    public string? Sex { get; set; }
    public string? Nationality { get; set; }
    public DateTime? CreatedDate { get; set; }
    public int? HomeVenueNo { get; set; }
    public long? ClerkId { get; set; }
    public string? EventSystemCardNumber { get; set; }
    public int? EventOrgCode { get; set; }
    public bool IsOnlineRegistered { get; set; }
    public DateTime? LastChangedDate { get; set; }
    public int? FavoriteLocationId { get; set; }
    public MemberSex? SexId { get; set; }
    public bool ReceivePromo { get; set; }
    public bool IsSMSMarketingAllowed { get; set; }
    public string VerificationCode { get; set; } = null!;
    public bool IsEmailValidated { get; set; }
    public bool IsMobileValidated { get; set; }
    /// <summary>
    /// int? here but long? in MemberAuthData, so copying from that needs an explicit narrowing
    /// cast.
    /// </summary>
    public int? MobilePhoneCountryId { get; set; }
    public string? AppleUserId { get; set; }
}
