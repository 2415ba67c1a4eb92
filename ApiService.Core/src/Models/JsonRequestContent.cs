/*
 * Wraps a raw JSON string as HTTP content and reports that same string unchanged as
 * SerializedData.
 */
using System.Net.Http;

using ApiService.Core.Interfaces;

using Flurl.Http.Content;

namespace ApiService.Core.Models {
    public record JsonRequestContent (string Json) : IRequestContent {
        public string SerializedData { get; } = Json;

        public HttpContent GetHttpContent() => new CapturedJsonContent(Json);
    }
}
