/*
 * Adds the member's name, phone numbers and a barcode to the online order record.
 */
namespace ApiService.DTO.OnlineOrder {
    /// <summary>
    /// Equality between these records also compares the properties inherited from the base record.
    /// </summary>
    public record OnlineOrderDetailedBusinessModel : OnlineOrderBusinessModel {
        public string MemberFirstName { get; set; }
        public string MemberLastName { get; set; }
        public string MemberMobilePhone { get; set; }
        public string MemberHomePhone { get; set; }
        public string Barcode { get; set; }
    }
}
