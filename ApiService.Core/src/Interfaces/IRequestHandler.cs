/*
 * Contract for running typed requests, one ExecuteAsync overload per HTTP verb, each returning a
 * ServiceResult. Only the GET operations take a cancellation token, and ExecuteRawAsync is a GET
 * variant typed to string.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;

namespace ApiService.Core.Interfaces;

public interface IRequestHandler
{
	Task<ServiceResult<TResult>> ExecuteAsync<TResult>(
		GetRequestInfo<TResult> requestInfo, CancellationToken cancellationToken);

	Task<ServiceResult<TResult>> ExecuteAsync<TResult>(PostRequestInfo<TResult> requestInfo);

	Task<ServiceResult<TResult>> ExecuteAsync<TResult>(PutRequestInfo<TResult> requestInfo);

	Task<ServiceResult<TResult>> ExecuteAsync<TResult>(PatchRequestInfo<TResult> requestInfo);

	Task<ServiceResult<TResult>> ExecuteAsync<TResult>(DeleteRequestInfo<TResult> requestInfo);

	Task<ServiceResult<string>> ExecuteRawAsync(GetRequestInfo<string> requestInfo, CancellationToken cancellationToken);
}
