/*
 * Carries the member profile fields to update as one immutable value, set only through the
 * constructor.
 */
using System;

namespace SolbeLio.CoreModule.Models
{
    public readonly struct SolbeLioMemberUpdateModel
    {
        public string EmailAddress { get; }
        public string FirstName { get; }
        public string LastName { get; }
        /// <summary>
        /// Birthday and the phone country id are nullable, so the value can leave them empty; the
        /// constructor passes every argument through unchecked, so the string fields may also be
        /// null.
        /// </summary>
        public DateTime? Birthday { get; }
        public string MobileNumber { get; }
        public int? MobilePhoneCountryId { get; }

        public SolbeLioMemberUpdateModel(string emailAddress, string firstName, string lastName, DateTime? birthday, string mobileNumber, int? mobilePhoneCountryId)
        {
            EmailAddress = emailAddress;
            FirstName = firstName;
            LastName = lastName;
            Birthday = birthday;
            MobileNumber = mobileNumber;
            MobilePhoneCountryId = mobilePhoneCountryId;
        }
    }
}
