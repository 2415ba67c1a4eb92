/*
 * Base class for API services that holds the request handler for subclasses and derives the base
 * URL from the ApiUrl in the app auth model, normalised to https and the api/v3 path.
 */
using System.Linq;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using Flurl;

namespace ApiService.Services.Base
{
    public abstract class TaskApiServiceBase
    {
        private readonly IAppAuthModel _appAuthModel;

        protected readonly IRequestHandler _requestHandler;

        protected TaskApiServiceBase(IRequestHandler requestHandler, IAppAuthModel appAuthModel)
        {
            _requestHandler = requestHandler;
            _appAuthModel = appAuthModel;
        }

        /// <summary>
        /// Computed on every access, so a changed ApiUrl is picked up. Subclasses may override it.
        /// </summary>
        protected virtual Url BaseUrl => CreateBaseUrl(_appAuthModel.ApiUrl);

        private static Url CreateBaseUrl(string apiUrl)
        {
            var baseUrl = new Url(apiUrl);

            if (baseUrl.Scheme != "https")
            {
                baseUrl.Scheme = "https";
            }

            if (!baseUrl.PathSegments.Contains("api"))
            {
                baseUrl.PathSegments.Clear();
                baseUrl.AppendPathSegment("api");
            }

            if (!baseUrl.PathSegments.Contains("v3"))
            {
                baseUrl.AppendPathSegment("v3");
            }

            return baseUrl;
        }
    }
}
