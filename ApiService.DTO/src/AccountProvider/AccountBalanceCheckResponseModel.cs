/*
 * Holds the decimal balance reported back from an account balance check.
 */
namespace ApiService.DTO.AccountProvider
{
    public class AccountBalanceCheckResponseModel 
    {
        public decimal Balance { get; set; }
    }
}
