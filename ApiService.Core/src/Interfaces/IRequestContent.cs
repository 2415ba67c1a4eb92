using System.Net.Http;

namespace ApiService.Core.Interfaces
{
    /// <summary>
    /// Contains request string content.
    /// </summary>
    public interface IRequestContent
    {
        /// <summary>
        /// The serialized form is exposed next to the HttpContent, so the body can also be passed
        /// to IAuthenticator.
        /// </summary>
        string SerializedData { get; }
        HttpContent GetHttpContent();
    }
}
