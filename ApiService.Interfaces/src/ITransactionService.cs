/*
 * Declares a paged query of LoyaltyAppTransactionModel items as a request-info builder and an
 * async ServiceResult method with the same arguments.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Transactions;

namespace ApiService.Interfaces
{
    public interface ITransactionService
    {
        GetRequestInfo<PaginatedList<LoyaltyAppTransactionModel>> GetMemberLatestTransactionsRequestInfo(long? lastTransactionId, int? pageNo = null, int? pageSize = null);

        /// <summary>
        /// The token sits after lastTransactionId and before pageNo and pageSize, because optional
        /// parameters must come last.
        /// </summary>
        Task<ServiceResult<PaginatedList<LoyaltyAppTransactionModel>>> GetMemberLatestTransactionsAsync(long? lastTransactionId, CancellationToken cancellationToken, int? pageNo = null, int? pageSize = null);
    }
}
