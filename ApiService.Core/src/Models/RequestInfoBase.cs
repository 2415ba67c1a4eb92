/*
 * Describes an HTTP request expecting a TResult, holding its method, URL, optional body content
 * and a hash of the URL plus the serialized body.
 */
using ApiService.Core.Interfaces;
using System.Net.Http;
using System.Text;
using Flurl;
using System.Collections.Generic;
using Newtonsoft.Json;
using MITAREL.Agnostics.Extensions;

namespace ApiService.Core.Models
{
    public abstract record RequestInfoBase<TResult>
    {
        private readonly HttpMethod method;
        private readonly Url url;
        private readonly IRequestContent requestContent;
        private readonly string hash;

        public HttpMethod Method => method;
        public Url Url => url;
        public IRequestContent RequestContent => requestContent;
        public string Hash => hash;

        protected RequestInfoBase(HttpMethod method, Url url, object? postData = null)
        {
            this.method = method;
            this.url = url;
            // A null postData leaves the content null; any other object is serialized to JSON.
            requestContent = postData == null ? null : new JsonRequestContent(JsonConvert.SerializeObject(postData));
            // The URL text is joined with the serialized body, or with nothing when there is no
            // body, so requests with equal URL and body get equal hashes.
            hash = new StringBuilder(Url!).Append(RequestContent?.SerializedData ?? string.Empty).ToString().ComputeMd5Hash();
        }

        protected RequestInfoBase(HttpMethod method, Url url, IDictionary<string, string> formUrlEncodedData)
        {
            this.method = method;
            this.url = url;
            requestContent = new FormUrlEncodedRequestContent(formUrlEncodedData);
            // Form data always yields content here, so SerializedData is read without a null
            // check.
            hash = new StringBuilder(Url!).Append(RequestContent.SerializedData).ToString().ComputeMd5Hash();
        }
    }
}
