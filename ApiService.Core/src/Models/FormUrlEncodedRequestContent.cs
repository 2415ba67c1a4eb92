/*
 * Wraps a string dictionary as a form-encoded HTTP body and keeps a JSON rendering of the same
 * pairs for reporting.
 */
using System.Collections.Generic;
using System.Net.Http;

using ApiService.Core.Interfaces;

using Newtonsoft.Json;

namespace ApiService.Core.Models {
    public record FormUrlEncodedRequestContent (IDictionary<string, string> Data) : IRequestContent {
        /// <summary>
        /// Set once at construction, so later changes to the dictionary do not show here.
        /// </summary>
        public string                         SerializedData { get; } = JsonConvert.SerializeObject(Data);

        public HttpContent GetHttpContent() => new FormUrlEncodedContent(Data);
    }
}
