/*
 * Sign-up policy for members: the default group and tier, which acceptances are required, the form
 * templates and fields for sign-up and for detail updates, and the password policy.
 */
using System;
using System.Collections.Generic;

namespace ApiService.DTO.Auth
{
    public class MemberSignUpPolicyModel
    {
        public long Id { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public bool AllowOverrideForDefaultTier { get; set; }
        public bool IsSystemDefault { get; set; }
        public bool AllowOverrideForDefaultGroup { get; set; }
        public long LastChangedByClerkId { get; set; }
        public int? DefaultGroupId { get; set; }
        public int? DefaultTierId { get; set; }
        public DateTime LastChangedDate { get; set; }
        /// <summary>
        /// Computed, not stored: true exactly when DefaultGroupId has a value, so an id of 0 counts
        /// as valid while null does not.
        /// </summary>
        public bool IsValid => DefaultGroupId != null;
        public bool IsTermsAndConditionsAcceptanceRequired { get; set; }
        public bool IsPrivacyPolicyAcceptanceRequired { get; set; }
        public bool IsUserAgreementAcceptanceRequired { get; set; }
        public int SignupFormTemplateId { get; set; }
        public int UpdatePersonalDetailsFormTemplateId { get; set; }
        /// <summary>
        /// Either field list may be null, and no ordering is applied here.
        /// </summary>
        public IEnumerable<MemberFormFields> SignupFormFields { get; set; }
        public IEnumerable<MemberFormFields> UpdateDetailsFormFields { get; set; }
        public bool AllowOverrideForMemberCardNumber { get; set; }
        public MemberPasswordPolicyModel PasswordPolicy { get; set; }
    }
}
