/*
 * Holds an optional balance, set once in the constructor; null means none was supplied.
 */
namespace SolbeLio.CoreModule.Models
{
    public class SolbeLioValidateGiftCardResponse
    {
        public decimal? Balance { get; }

        public SolbeLioValidateGiftCardResponse(decimal? balance)
        {
            Balance = balance;
        }
    }
}
