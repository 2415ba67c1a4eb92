/*
 * Describes an HTTP PATCH request. One constructor takes an optional body object; the other takes
 * a string dictionary of form-url-encoded fields.
 */
using Flurl;
using System.Collections.Generic;
using System.Net.Http;

namespace ApiService.Core.Models
{
	public record PatchRequestInfo<TResult>: RequestInfoBase<TResult>
	{
		public PatchRequestInfo(Url url, object? postData = null) : base(HttpMethod.Patch, url, postData) { }
		public PatchRequestInfo(Url url, IDictionary<string, string> formUrlEncodedData) : base(HttpMethod.Patch, url, formUrlEncodedData) { }
	}
}
