/*
 * Has the same properties and types as ContactFormEntryBusinessModel, so values can be copied
 * across property by property. The confirmation flag is false when not set.
 */
using System;

namespace ApiService.DTO.LoyaltyApp
{
    public class ContactFormEntryModel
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
