/*
 * Represents a clerk record as a flat settable object: names, group, contact and emergency
 * details, employment dates, pay and payroll fields, labour role links and home venue. Nothing is
 * computed, so keeping fields such as the group id and its description consistent is up to whoever
 * fills it.
 */
using System;

namespace ApiService.DTO.Clerks
{
    public class ClerkModel
    {
        public long ClerkId { get; set; }
        /// <summary>
        /// Nullable unlike ClerkId, so a clerk can exist without a logon number.
        /// </summary>
        public long? ClerkLogon { get; set; }
        public string ClerkName { get; set; }
        public string ClerkSurname { get; set; }
        public int ClerkGroupId { get; set; }
        public string ClerkGroupDescription { get; set; }
        public string ClerkPassword { get; set; }
        public bool IsActive { get; set; }
        public bool IsAdministrator { get; set; }
        public string HomePhone { get; set; }
        public string MobilePhone { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Country is an int? here, whereas the auth data objects carry Country as a string.
        /// </summary>
        public int? Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Postcode { get; set; }
        public string EmergencyContactName { get; set; }
        public string EmergencyContactSurname { get; set; }
        public string EmergencyContactPhone { get; set; }
        public string Email { get; set; }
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
    }
}
