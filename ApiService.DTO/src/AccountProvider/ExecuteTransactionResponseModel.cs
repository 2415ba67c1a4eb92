/*
 * Returns the Guid that identifies an executed account transaction.
 */
using System;

namespace ApiService.DTO.AccountProvider
{
    public class ExecuteTransactionResponseModel
    {
        public Guid TransactionId { get; set; }
    }
}
