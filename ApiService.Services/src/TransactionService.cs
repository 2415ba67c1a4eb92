/*
 * Fetches latest transactions as a paginated list. GetMemberLatestTransactionsRequestInfo builds
 * the GET request at members/my/latestTransactions, and the Async method executes it through the
 * shared request handler.
 */
using ApiService;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Transactions;
using ApiService.Interfaces;
using ApiService.Services.Base;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
	public class TransactionService : TaskApiServiceBase,
		ITransactionService
	{
		private const string Members = "members";
		private const string My = "my";
		private const string LatestTransactions = "latestTransactions";

		public TransactionService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel) { }

		public GetRequestInfo<PaginatedList<LoyaltyAppTransactionModel>> GetMemberLatestTransactionsRequestInfo(long? lastTransactionId, int? pageNo = null, int? pageSize = null)
		{
			// lastTransactionId, page number and page size are all nullable and are handed to the
			// query helpers as given.
			return new GetRequestInfo<PaginatedList<LoyaltyAppTransactionModel>>(BaseUrl
				.AppendPathSegments(Members, My, LatestTransactions)
				.SetQueryParam("lastTransactionId", lastTransactionId)
				.SetPagingArgsQueryParam(pageNo, pageSize)
			);
		}

		/// <summary>
		/// The cancellation token comes before the optional paging arguments so that they can keep
		/// their null defaults.
		/// </summary>
		public async Task<ServiceResult<PaginatedList<LoyaltyAppTransactionModel>>> GetMemberLatestTransactionsAsync(long? lastTransactionId, CancellationToken cancellationToken, int? pageNo = null, int? pageSize = null)
		{
			return await _requestHandler.ExecuteAsync(GetMemberLatestTransactionsRequestInfo(lastTransactionId, pageNo, pageSize), cancellationToken);
		}
	}
}
