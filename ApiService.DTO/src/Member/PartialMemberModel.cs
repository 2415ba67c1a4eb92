namespace ApiService.DTO.Member
{
    /// <summary>
    /// Partial member data to be applicable for Add page
    /// </summary>
    public class PartialMemberModel
    {
        /// <summary>
        /// Only names and contact details. The country id is nullable so a number can be sent
        /// without one.
        /// </summary>
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public int? MobileNumberCountryID { get; set; }
    }
}
