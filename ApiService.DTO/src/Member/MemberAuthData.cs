/*
 * Holds the profile and loyalty state of an authenticated member: auth context type and nice name,
 * identity and contact details with their validation flags, card number and token, tier, birthday
 * and gender, location preferences, marketing consents, and balances such as points, discount
 * dollars and percentage discount.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.Member;

public class MemberAuthData
{
    public ApiUserAuthContextType AuthContextType { get; set; }
    /// <summary>
    /// Initialised with null! so the compiler accepts a non-nullable string with no value; it stays
    /// null until assigned, and CardNumber follows the same rule.
    /// </summary>
    public string AuthNiceName { get; set; } = null!;
    public long UserId { get; set; }
    public int GroupId { get; set; }
    public string? Country { get; set; }
    public string? MemberName { get; set; }
    public string? MemberSurname { get; set; }
    public string? Email { get; set; }
    public bool IsEmailValidated { get; set; }
    public string? MobilePhonePrefix { get; set; }
    public string? MobilePhone { get; set; }
    public long? MobilePhoneCountryId { get; set; }
    public bool IsMobileValidated { get; set; }
    public bool IsOnlineRegistered { get; set; }
    public bool HasAccount { get; set; }
    public Guid TokenId { get; set; }
    public string CardNumber { get; set; } = null!;
    public int? TierId { get; set; }
    public DateTime? Birthday { get; set; }
    public MemberSex Gender { get; set; }
    public int? FavoriteLocationNo { get; set; }
    public int? HomeLocationNo { get; set; }
    public int? HomeVenueNo { get; set; }
    /// <summary>
    /// A nullable bool, unlike the other consent flags, so it has a third state of not set.
    /// </summary>
    public bool? MobilePushNotificationsAllowed { get; set; }
    public bool SMSMarketingAllowed { get; set; }
    public bool ReceivePromoAllowed { get; set; }
    public bool IsLocalMemberOnly { get; set; }
    /// <summary>
    /// MemberPoints and PercentageDiscount are double while DiscountDollarBalance is decimal; C#
    /// has no implicit conversion between them, so any arithmetic that mixes them needs an explicit
    /// cast.
    /// </summary>
    public double MemberPoints { get; set; }
    public decimal DiscountDollarBalance { get; set; }
    public double PercentageDiscount { get; set; }
    public int PriceLevelId { get; set; }
    public string? Postcode { get; set; }
    public string? City { get; set; }
}
