/*
 * Reports whether a card removal succeeded through a single flag.
 */
namespace ApiService.DTO.CreditCard
{
    public class CreditCardRemoveResponse
    {
        public bool IsSuccess { get; set; }
    }
}
