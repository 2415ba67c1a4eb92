/*
 * Describes an HTTP DELETE request, optionally with a body object, for result type TResult.
 */
using Flurl;
using System.Net.Http;

namespace ApiService.Core.Models
{
	public record DeleteRequestInfo<TResult> : RequestInfoBase<TResult>
	{
		public DeleteRequestInfo(Url url, object? postData = null) : base(HttpMethod.Delete, url, postData) { }
	}
}
