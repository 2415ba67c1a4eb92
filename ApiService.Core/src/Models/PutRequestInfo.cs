/*
 * Describes an HTTP PUT request. One constructor takes an optional body object; the other takes a
 * string dictionary of form-url-encoded fields.
 */
using Flurl;
using System.Collections.Generic;
using System.Net.Http;

namespace ApiService.Core.Models
{
	public record PutRequestInfo<TResult> : RequestInfoBase<TResult>
	{
		public PutRequestInfo(Url url, object? postData = null) : base(HttpMethod.Put, url, postData) { }
		public PutRequestInfo(Url url, IDictionary<string, string> formUrlEncodedData) : base(HttpMethod.Put, url, formUrlEncodedData) { }
	}
}
