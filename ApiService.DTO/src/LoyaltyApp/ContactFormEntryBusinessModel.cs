/*
 * Holds one contact form submission with a required reason id. MemberId, LocationId and VisitDate
 * are nullable, so an entry can omit a member, a location or a visit date.
 */
using System;

namespace ApiService.DTO.LoyaltyApp
{
    public class ContactFormEntryBusinessModel
    {
        public int ContactReasonId { get; set; }
        public long? MemberId { get; set; }
        public int? LocationId { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Message { get; set; }
        public DateTime? VisitDate { get; set; }
        public bool ConfirmReceivingContactFormWithEmail { get; set; }
    }
}
