/*
 * Carries an authenticated caller's context as a plain settable data object. It holds identity and
 * auth context type, roles, group and country, and the terminal, location and venue numbers in
 * scope. It also lists the portal pages available, plus boolean permission flags for transfers,
 * purchase orders, invoices, stocktakes, stock adjustments and price edits. No behaviour is
 * defined, so every value is whatever the producer assigned.
 */
using System;
using System.Collections.Generic;

using ApiService.DTO.Enums;

namespace ApiService.DTO.Auth
{
    public class AuthData
    {
        public ApiUserAuthContextType AuthContextType { get; set; }
        public bool IsAuthenticated { get; set; }
        public bool IsAdministrator { get; set; }
        public string AuthNiceName { get; set; }
        public long UserId { get; set; }
        /// <summary>
        /// No initializer is given, so this and the other collection properties are null until
        /// assigned; readers must check before enumerating.
        /// </summary>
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
    }
}
