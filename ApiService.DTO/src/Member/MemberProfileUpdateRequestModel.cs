/*
 * Carries a member profile update as a struct, so assigning it or passing it copies every value.
 * Changing a copy read from another object's property leaves the original unchanged. A default
 * instance has null strings and nullable fields and false flags. The boolean permission and
 * validation flags always hold true or false, so an unset flag cannot be told apart from an
 * explicit false.
 */
using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Member
{
    public struct MemberProfileUpdateRequestModel
    {
        public string MemberName { get; set; }
        public string MemberSurname { get; set; }
        public string Email { get; set; }
        public string MobilePhone { get; set; }
        public int? MobilePhoneCountryId { get; set; }
        public DateTime? Birthday { get; set; }
        public MemberSex? SexId { get; set; }
        public int? FavoriteLocationId { get; set; }
        public int? HomeLocationNo { get; set; }
        public int? HomeVenueNo { get; set; }
        public bool ReceivePromoAllowed { get; set; }
        public bool MobilePushNotificationsAllowed { get; set; }
        public bool IsSMSMarketingAllowed { get; set; }
        public bool IsEmailValidated { get; set; }
        public bool IsMobileValidated { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }

        /// <summary>
        /// Only used for Siebel created accounts, prevents to create
        /// non-reversable account with no login details
        /// </summary>
        public bool HasAccount { get; set; }
    }
}
