/*
 * Mutable struct carrying every value a member sign-up can supply: identity, contact details,
 * preferences, consent flags, card details and a phone verification code.
 */
using ApiService.DTO.Enums;
using System;

namespace ApiService.DTO.Auth
{
    /// <summary>
    /// Because this is a struct, its default value has every string and nullable field null, every
    /// bool false, and AccountProvider set to TASK, which is value 0.
    /// </summary>
    public struct MemberSignUpRequestModel
    {
        /// <summary>
        /// The nullable fields let null mean "not supplied", which stays distinct from 0 or false.
        /// </summary>
        public long? PartialMemberId { get; set; }
        public string MemberName { get; set; }
        public string MemberSurname { get; set; }
        public int? MemberGroupId { get; set; }
        public string Email { get; set; }
        public string MobilePhone { get; set; }
        public int? MobilePhoneCountryId { get; set; }
        public int? TierId { get; set; }
        public DateTime? Birthday { get; set; }
        public MemberSex? SexId { get; set; }
        public string Password { get; set; }
        public int? FavoriteLocationId { get; set; }
        public int? HomeLocationNo { get; set; }
        public int? HomeVenueNo { get; set; }
        public bool? ReceivePromoAllowed { get; set; }
        public bool? MobilePushNotificationsAllowed { get; set; }
        public bool? IsSMSMarketingAllowed { get; set; }
        public bool IsEmailValidated { get; set; }
        public bool IsMobileValidated { get; set; }
        public bool IsOnlineRegistered { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string AppleUserId { get; set; }
        public bool IsTermsAndConditionsAccepted { get; set; }
        public bool IsPrivacyPolicyAccepted { get; set; }
        public bool IsUserAgreementAccepted { get; set; }
        public string MemberCardNo { get; set; }
        public string MemberCardPin { get; set; }
        /// <summary>
        /// Unlike most of the fields above, this one is not nullable, so an unset value reads as
        /// TASK.
        /// </summary>
        public AccountProviderType AccountProvider { get; set; }
        public string MobilePhoneVerificationCode { get; set; }
    }
}
