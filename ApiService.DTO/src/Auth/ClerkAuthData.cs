/*
 * Holds a clerk's authentication context as a mutable data object with the same identity, scope
 * and permission members as AuthData. It adds clerk-specific settings: API signature and version
 * requirements, password and refund rights, member filtering by home venue, and external pricing
 * switches for online orders. It also carries a push notification setting, a phone number and MFA
 * flags for clerk and clerk-group login. Only getters and setters are declared, so no value is
 * checked or derived here.
 */
using System;
using System.Collections.Generic;

using ApiService.DTO.Enums;

namespace ApiService.DTO.Auth
{
    public class ClerkAuthData
    {
        #region Properties
        public ApiUserAuthContextType AuthContextType { get; set; }
        public bool IsAuthenticated { get; set; }
        public bool IsAdministrator { get; set; }
        public string AuthNiceName { get; set; }
        public long UserId { get; set; }
        public IEnumerable<string> Roles { get; set; }
        public int GroupId { get; set; }
        public string Country { get; set; }
        public IEnumerable<int> Terminals { get; set; }
        public DateTime Timestamp { get; set; }
        public IEnumerable<int> Locations { get; set; }
        public IEnumerable<int> Venues { get; set; }
        public string Email { get; set; }
        public IEnumerable<PortalPageEnum> AvailablePages { get; set; }
        public int? LoyaltyAppId { get; set; }
        public Guid TokenId { get; set; }
        public bool CanCreateTransfers { get; set; }
        public bool CanReceiveTransfers { get; set; }
        public bool CanApproveTransfers { get; set; }
        public bool CanCreatePurchaseOrders { get; set; }
        public bool CanApprovePurchaseOrders { get; set; }
        public bool CanCreateInvoices { get; set; }
        public bool CanCommitInvoices { get; set; }
        public bool CanCreateStocktakes { get; set; }
        public bool CanCommitStocktakes { get; set; }
        public bool CanCreateStockAdjustments { get; set; }
        public bool CanEditProductPrices { get; set; }
        public IEnumerable<ApiClientAppAuthContextType> ApiClientAuthTypes { get; set; }
        public bool IsDirty { get; set; }
        public bool IsApiSignatureRequired { get; set; }
        /// <summary>
        /// Nullable, so its default is null and stays distinct from any version number, while the
        /// boolean flags around it default to false.
        /// </summary>
        public int? RequiredApiVersion { get; set; }
        public bool CanModifyPasswords { get; set; }
        public bool IsNorronexDataAdmin { get; set; }
        public bool FilterMembersByHomeVenue { get; set; }
        public bool UseExternalPricesForOnlineOrder { get; set; }
        public bool UseExternalInitialPricesForOnlineOrder { get; set; }
        public short? PushNotificationSettingId { get; set; }
        /// <summary>
        /// The only string property here with the nullable annotation, so it is the one string
        /// marked as expected to be null.
        /// </summary>
        public string? PhoneNumber { get; set; }
        public bool EnableClerkLoginMFA { get; set; }
        public bool EnableClerkGroupLoginMFA { get; set; }
        public bool IsRefundsApprover { get; set; }
        #endregion
    }
}
