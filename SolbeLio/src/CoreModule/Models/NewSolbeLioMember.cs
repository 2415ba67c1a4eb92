/*
 * An immutable bundle of registration data for a new member: names, an optional birthday, a mobile
 * number with its country id, email, password, marketing consent, an optional partial member id
 * and a mobile verification code. Every value is set once by the constructor and exposed
 * read-only, and no validation happens here.
 */
using System;

namespace SolbeLio.CoreModule.Models;

public class NewSolbeLioMember
{
    public string FirstName { get; }
    public string LastName { get; }
    public DateTime? Birthday { get; }
    public string MobileNumber { get; }
    /// <summary>
    /// Unlike Birthday and PartialMemberId, this is not nullable, so a country id is always
    /// present.
    /// </summary>
    public int MobilePhoneCountryId { get; }
    public string EmailAddress { get; }
    public string Password { get; }
    public bool IsMarketingAllowed { get; }
    public long? PartialMemberId { get; }
    public string MobilePhoneVerificationCode { get; }

    public NewSolbeLioMember(string firstName, string lastName, DateTime? birthday, string mobileNumber, int mobilePhoneCountryId, string emailAddress, string password, bool isMarketingAllowed, long? partialMemberId, string mobilePhoneVerificationCode)
    {
        FirstName = firstName;
        LastName = lastName;
        Birthday = birthday;
        MobileNumber = mobileNumber;
        MobilePhoneCountryId = mobilePhoneCountryId;
        EmailAddress = emailAddress;
        Password = password;
        IsMarketingAllowed = isMarketingAllowed;
        PartialMemberId = partialMemberId;
        MobilePhoneVerificationCode = mobilePhoneVerificationCode;
    }
}
