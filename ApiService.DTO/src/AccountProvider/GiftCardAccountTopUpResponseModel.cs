/*
 * Reports whether a gift card top-up succeeded; false by default.
 */
namespace ApiService.DTO.AccountProvider
{
    public class GiftCardAccountTopUpResponseModel 
    {
        public bool IsSuccess { get; set; }
    }
}
