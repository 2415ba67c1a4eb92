/*
 * Carries CardConnect settings: the API URL, the merchant id and the AVS flag.
 */
namespace ApiService.DTO.CreditCard.CardConnect
{
    public class CardConnectSettingsResponse
    {
        public string ApiUrl { get; set; }
        public string MerchantID { get; set; }
        public bool IsAvsEnabled { get; set; }
    }
}
