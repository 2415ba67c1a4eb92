/*
 * Describes an HTTP POST request. One constructor takes an optional body object; the other takes a
 * string dictionary of form-url-encoded fields.
 */
using Flurl;
using System.Collections.Generic;
using System.Net.Http;

namespace ApiService.Core.Models
{
	public record PostRequestInfo<TResult> : RequestInfoBase<TResult>
	{
		public PostRequestInfo(Url url, object? postData = null) : base(HttpMethod.Post, url, postData) { }
		public PostRequestInfo(Url url, IDictionary<string, string> formUrlEncodedData) : base(HttpMethod.Post, url, formUrlEncodedData) { }
	}
}
