/*
 * Combines a clerk's authentication context and the clerk's own record into one flat model, so
 * later code can read permissions and personal details from a single object. The two-argument
 * constructor copies the auth data first and the clerk data second. Where both sources supply the
 * same property, the clerk value is the one that remains. The parameterless constructor leaves
 * every property at its default, and every property can still be set afterwards.
 */
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using ApiService.DTO.Enums;

namespace BusinessLogic.Shared.ClerkBusinessLogic;
public class ClerkBusinessModel
{
    /// <summary>
    /// Leaves all properties at their defaults until a caller sets them: strings and sequences are
    /// null, flags are false and numbers are zero.
    /// </summary>
    public ClerkBusinessModel()
    {
    }

    /// <summary>
    /// The order of the two blocks matters. The auth block runs first and the clerk block second,
    /// so any property set by both ends up with the clerk value.
    /// </summary>
    public ClerkBusinessModel(ClerkAuthData authData, ClerkModel clerkModel)
    {
        AuthContextType = authData.AuthContextType;
        IsAuthenticated = authData.IsAuthenticated;
        IsAdministrator = authData.IsAdministrator;
        AuthNiceName = authData.AuthNiceName;
        UserId = authData.UserId;
        Roles = authData.Roles;
        GroupId = authData.GroupId;
        Country = authData.Country;
        Country = authData.Country;
        Terminals = authData.Terminals;
        Timestamp = authData.Timestamp;
        Locations = authData.Locations;
        Venues = authData.Venues;
        Email = authData.Email;
        AvailablePages = authData.AvailablePages;
        LoyaltyAppId = authData.LoyaltyAppId;
        TokenId = authData.TokenId;
        CanCreateTransfers = authData.CanCreateTransfers;
        CanReceiveTransfers = authData.CanReceiveTransfers;
        CanApproveTransfers = authData.CanApproveTransfers;
        CanCreatePurchaseOrders = authData.CanCreatePurchaseOrders;
        CanApprovePurchaseOrders = authData.CanApprovePurchaseOrders;
        CanCreateInvoices = authData.CanCreateInvoices;
        CanCommitInvoices = authData.CanCommitInvoices;
        CanCreateStocktakes = authData.CanCreateStocktakes;
        CanCommitStocktakes = authData.CanCommitStocktakes;
        CanCreateStockAdjustments = authData.CanCreateStockAdjustments;
        CanEditProductPrices = authData.CanEditProductPrices;
        ApiClientAuthTypes = authData.ApiClientAuthTypes;
        IsDirty = authData.IsDirty;
        // The source property is named IsRefundsApprover and the target IsRefundApprover, so a
        // search for one name will not find the other.
        IsRefundApprover = authData.IsRefundsApprover;

        // Clerk fields start here. A statement below that targets a property already set above
        // replaces the auth value; the two values are not merged.
        ClerkId = clerkModel.ClerkId;
        ClerkLogon = clerkModel.ClerkLogon;
        ClerkName = clerkModel.ClerkName;
        ClerkSurname = clerkModel.ClerkSurname;
        ClerkGroupId = clerkModel.ClerkGroupId;
        ClerkGroupDescription = clerkModel.ClerkGroupDescription;
        ClerkPassword = clerkModel.ClerkPassword;
        IsActive = clerkModel.IsActive;
        // Replaces the IsAdministrator taken from authData, so the final flag comes only from the
        // clerk record. For example, auth true with clerk false gives false. Moving this line
        // above the auth block would let the auth value win instead.
        IsAdministrator = clerkModel.IsAdministrator;
        HomePhone = clerkModel.HomePhone;
        MobilePhone = clerkModel.MobilePhone;
        Address = clerkModel.Address;
        State = clerkModel.State;
        City = clerkModel.City;
        Postcode = clerkModel.Postcode;
        EmergencyContactName = clerkModel.EmergencyContactName;
        EmergencyContactSurname = clerkModel.EmergencyContactSurname;
        EmergencyContactPhone = clerkModel.EmergencyContactPhone;
        // Replaces the Email taken from authData. If the clerk record's Email is null, the result
        // is null even when the auth data had an address.
        Email = clerkModel.Email;
        DateHired = clerkModel.DateHired;
        DateTerminated = clerkModel.DateTerminated;
        SalesSubTotalDay = clerkModel.SalesSubTotalDay;
        TerminalNo = clerkModel.TerminalNo;
        PrimaryLabourRoleID = clerkModel.PrimaryLabourRoleID;
        PayrollIDNumber = clerkModel.PayrollIDNumber;
        ClerkAlphaName = clerkModel.ClerkAlphaName;
        DateOfBirth = clerkModel.DateOfBirth;
        HomeAddress = clerkModel.HomeAddress;
        ClerkClassification = clerkModel.ClerkClassification;
        ClerkPayRate = clerkModel.ClerkPayRate;
        HomeVenueNo = clerkModel.HomeVenueNo;
        LabourRoleGroupID = clerkModel.LabourRoleGroupID;
    }

    /// <summary>
    /// The properties from here through IsDirty hold the auth context, and the rest hold the clerk
    /// record. The exception is IsRefundApprover at the end, which the constructor fills from auth
    /// data.
    /// </summary>
    public ApiUserAuthContextType AuthContextType { get; set; }
    public bool IsAuthenticated { get; set; }
    public bool IsAdministrator { get; set; }
    public string AuthNiceName { get; set; }
    public long UserId { get; set; }
    /// <summary>
    /// Holds whatever sequence the auth data supplied. Nothing here enumerates or checks it, so it
    /// may be null or empty.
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
    public long ClerkId { get; set; }
    /// <summary>
    /// ClerkLogon is nullable while ClerkId is not, so a clerk can have an id without any logon
    /// value.
    /// </summary>
    public long? ClerkLogon { get; set; }
    public string ClerkName { get; set; }
    public string ClerkSurname { get; set; }
    public int ClerkGroupId { get; set; }
    public string ClerkGroupDescription { get; set; }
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
    public bool IsRefundApprover { get; set; }
}
