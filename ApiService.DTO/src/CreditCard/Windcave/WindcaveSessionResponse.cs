/*
 * Returns a Windcave session result: optional card id, nice name and transaction id, plus an
 * authorization flag.
 */
namespace ApiService.DTO.CreditCard.Windcave
{
    public class WindcaveSessionResponse
    {
        public string? CardId { get; set; }

        public string? NiceName { get; set; }

        public bool IsTransactionAuthorized { get; set; }

        public string? TransactionId { get; set; }
    }
}
