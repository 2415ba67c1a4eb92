/*
 * Carries the outcome of an account validation; false until set.
 */
namespace ApiService.DTO.AccountProvider
{
    public class ValidateAccountResponseModel
    {
        public bool IsValid { get; set; }
    }
}
