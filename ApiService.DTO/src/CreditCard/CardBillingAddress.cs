namespace ApiService.DTO.CreditCard
{
    /// <summary>
    /// The card holder's billing address, sent when the payment provider requires address verification.
    /// </summary>
    public class CardBillingAddress
    {
        public string CountryIso2Code { get; set; }
        public string StateOrProvince { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
    }
}
