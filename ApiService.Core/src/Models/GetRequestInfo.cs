/*
 * Describes an HTTP GET request built from a URL only, with no body.
 */
using Flurl;
using System.Net.Http;

namespace ApiService.Core.Models
{
	public record GetRequestInfo<TResult> : RequestInfoBase<TResult>
	{
		public GetRequestInfo(Url url) : base(HttpMethod.Get, url) { }
	}
}
