/*
 * Holds the AJAX post URL, form post URL and session token for a Windcave purchase session.
 */
namespace ApiService.DTO.CreditCard.Windcave
{
    public struct WindcavePurchaseSessionSettings
    {
        public string AjaxPostUrl { get; set; }
        public string FormPostUrl { get; set; }
        public string SessionToken { get; set; }
    }
}
