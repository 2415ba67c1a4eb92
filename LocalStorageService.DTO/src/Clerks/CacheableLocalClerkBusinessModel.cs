/*
 * Holds a locally cacheable snapshot of a clerk as plain settable properties: the authentication
 * context, role and permission flags, venue and terminal scopes, and personnel details. Instances
 * come from the constructor that takes a ClerkBusinessModel and copies each value across one at a
 * time. The parameterless constructor exists so LiteDB can rebuild stored instances. No logic runs
 * on the values, so the cached item holds exactly what the source held when it was built. A
 * property added to the source model appears here only if it is also declared and assigned in that
 * copying constructor.
 */
using ApiService.DTO.Enums;
using BusinessLogic.Shared.ClerkBusinessLogic;
using System;
using System.Collections.Generic;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Clerks
{
    /// <summary>
    /// Derives from CacheableItem, so anything that base type defines is stored alongside these
    /// properties; apart from its two constructors this class has no methods of its own.
    /// </summary>
    public class CacheableLocalClerkBusinessModel : CacheableItem
    {
        public ApiUserAuthContextType AuthContextType { get; set; }

        public bool IsAuthenticated { get; set; }

        public bool IsAdministrator { get; set; }

        public string AuthNiceName { get; set; }

        public long UserId { get; set; }

        /// <summary>
        /// Roles, Terminals, Locations, Venues, AvailablePages and ApiClientAuthTypes are
        /// interface-typed sequences; a null or empty source value is stored as given, because the
        /// constructor applies no defaults.
        /// </summary>
        public IEnumerable<string> Roles { get; set; }

        public int GroupId { get; set; }

        public string Country { get; set; }

        public IEnumerable<int> Terminals { get; set; }

        /// <summary>
        /// Timestamp is copied unchanged from the source and is not refreshed when the item is
        /// cached.
        /// </summary>
        public DateTime Timestamp { get; set; }

        public IEnumerable<int> Locations { get; set; }
        public IEnumerable<int> Venues { get; set; }

        public string Email { get; set; }

        public IEnumerable<PortalPageEnum> AvailablePages { get; set; }

        public int? LoyaltyAppId { get; set; }

        public Guid TokenId { get; set; }

        /// <summary>
        /// The Can* permission flags are independent booleans; nothing here requires an approve or
        /// commit flag to be paired with the matching create flag.
        /// </summary>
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

        /// <summary>
        /// IsDirty is copied from the source rather than reset, so a snapshot of a modified clerk
        /// stays marked dirty.
        /// </summary>
        public bool IsDirty { get; set; }

        public long ClerkId { get; set; }
        public long? ClerkLogon { get; set; }
        public string ClerkName { get; set; }
        public string ClerkSurname { get; set; }
        public int ClerkGroupId { get; set; }
        public string ClerkGroupDescription { get; set; }
        /// <summary>
        /// ClerkPassword is copied verbatim, in whatever form the source model holds it.
        /// </summary>
        public string ClerkPassword { get; set; }
        public bool IsActive { get; set; }

        public string HomePhone { get; set; }

        public string MobilePhone { get; set; }

        public string Address { get; set; }

        public string State { get; set; }

        public string City { get; set; }

        public string Postcode { get; set; }

        public string EmergencyContactName { get; set; }

        public string EmergencyContactSurname { get; set; }

        public string EmergencyContactPhone { get; set; }

        /// <summary>
        /// DateHired, DateTerminated and DateOfBirth are nullable, so an unknown date is stored as
        /// null rather than as DateTime.MinValue.
        /// </summary>
        public DateTime? DateHired { get; set; }

        public DateTime? DateTerminated { get; set; }

        public decimal SalesSubTotalDay { get; set; }

        public int TerminalNo { get; set; }

        public int? PrimaryLabourRoleID { get; set; }

        public string PayrollIDNumber { get; set; }

        public string ClerkAlphaName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string HomeAddress { get; set; }

        public int ClerkClassification { get; set; }

        public decimal ClerkPayRate { get; set; }

        public int HomeVenueNo { get; set; }

        public int? LabourRoleGroupID { get; set; }

        /// <summary>
        /// Marked Obsolete so that direct calls from application code are flagged. A serializer
        /// needs a public parameterless constructor to create an empty instance before it fills the
        /// properties, and this one leaves every property at its default: null, false or zero.
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalClerkBusinessModel() { }

        /// <summary>
        /// Copies the source property by property. Collection properties receive the same instances
        /// the source holds, so later changes to those objects are visible through this snapshot. A
        /// null argument throws NullReferenceException on the first property read.
        /// </summary>
        public CacheableLocalClerkBusinessModel(ClerkBusinessModel clerkBusinessModel)
        {
            AuthContextType = clerkBusinessModel.AuthContextType;
            IsAuthenticated = clerkBusinessModel.IsAuthenticated;
            IsAdministrator = clerkBusinessModel.IsAdministrator;
            AuthNiceName = clerkBusinessModel.AuthNiceName;
            UserId = clerkBusinessModel.UserId;
            // Only the reference is assigned here and the sequence is not enumerated, so a lazily
            // evaluated source sequence runs only when it is later read.
            Roles = clerkBusinessModel.Roles;
            GroupId = clerkBusinessModel.GroupId;
            Country = clerkBusinessModel.Country;
            Country = clerkBusinessModel.Country;
            Terminals = clerkBusinessModel.Terminals;
            Timestamp = clerkBusinessModel.Timestamp;
            Locations = clerkBusinessModel.Locations;
            Venues = clerkBusinessModel.Venues;
            Email = clerkBusinessModel.Email;
            AvailablePages = clerkBusinessModel.AvailablePages;
            LoyaltyAppId = clerkBusinessModel.LoyaltyAppId;
            TokenId = clerkBusinessModel.TokenId;
            CanCreateTransfers = clerkBusinessModel.CanCreateTransfers;
            CanReceiveTransfers = clerkBusinessModel.CanReceiveTransfers;
            CanApproveTransfers = clerkBusinessModel.CanApproveTransfers;
            CanCreatePurchaseOrders = clerkBusinessModel.CanCreatePurchaseOrders;
            CanApprovePurchaseOrders = clerkBusinessModel.CanApprovePurchaseOrders;
            CanCreateInvoices = clerkBusinessModel.CanCreateInvoices;
            CanCommitInvoices = clerkBusinessModel.CanCommitInvoices;
            CanCreateStocktakes = clerkBusinessModel.CanCreateStocktakes;
            CanCommitStocktakes = clerkBusinessModel.CanCommitStocktakes;
            CanCreateStockAdjustments = clerkBusinessModel.CanCreateStockAdjustments;
            CanEditProductPrices = clerkBusinessModel.CanEditProductPrices;
            ApiClientAuthTypes = clerkBusinessModel.ApiClientAuthTypes;
            IsDirty = clerkBusinessModel.IsDirty;
            ClerkId = clerkBusinessModel.ClerkId;
            ClerkLogon = clerkBusinessModel.ClerkLogon;
            ClerkName = clerkBusinessModel.ClerkName;
            ClerkSurname = clerkBusinessModel.ClerkSurname;
            ClerkGroupId = clerkBusinessModel.ClerkGroupId;
            ClerkGroupDescription = clerkBusinessModel.ClerkGroupDescription;
            ClerkPassword = clerkBusinessModel.ClerkPassword;
            IsActive = clerkBusinessModel.IsActive;
            IsAdministrator = clerkBusinessModel.IsAdministrator;
            HomePhone = clerkBusinessModel.HomePhone;
            MobilePhone = clerkBusinessModel.MobilePhone;
            Address = clerkBusinessModel.Address;
            State = clerkBusinessModel.State;
            City = clerkBusinessModel.City;
            Postcode = clerkBusinessModel.Postcode;
            EmergencyContactName = clerkBusinessModel.EmergencyContactName;
            EmergencyContactSurname = clerkBusinessModel.EmergencyContactSurname;
            EmergencyContactPhone = clerkBusinessModel.EmergencyContactPhone;
            Email = clerkBusinessModel.Email;
            DateHired = clerkBusinessModel.DateHired;
            DateTerminated = clerkBusinessModel.DateTerminated;
            SalesSubTotalDay = clerkBusinessModel.SalesSubTotalDay;
            TerminalNo = clerkBusinessModel.TerminalNo;
            PrimaryLabourRoleID = clerkBusinessModel.PrimaryLabourRoleID;
            PayrollIDNumber = clerkBusinessModel.PayrollIDNumber;
            ClerkAlphaName = clerkBusinessModel.ClerkAlphaName;
            DateOfBirth = clerkBusinessModel.DateOfBirth;
            HomeAddress = clerkBusinessModel.HomeAddress;
            ClerkClassification = clerkBusinessModel.ClerkClassification;
            ClerkPayRate = clerkBusinessModel.ClerkPayRate;
            HomeVenueNo = clerkBusinessModel.HomeVenueNo;
            LabourRoleGroupID = clerkBusinessModel.LabourRoleGroupID;
        }
    }
}
