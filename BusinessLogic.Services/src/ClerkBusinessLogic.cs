/*
 * Fetches the signed-in clerk, merges its auth data with the full clerk record into a
 * caller-chosen cacheable model, and reads that model back from the cache. GetClerkAsync first
 * asks for the current user and stops on an exception or when no one is signed in. It then drops
 * the cached T entry, fetches the clerk by user id, builds T through its constructor and caches
 * it. GetCurrentClerk makes no request and reads the cache alone, so it returns a clerk only after
 * GetClerkAsync has stored one.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Shared;
using LocalStorageService.DTO.Clerks;
using MITAREL.PersistentStorage.Abstractions;

namespace BusinessLogic.Services
{
    public class ClerkBusinessLogic : IClerkBusinessLogic
    {
        private readonly IClerkService _clerkService;
        private readonly ICacheService _cacheService;

        public ClerkBusinessLogic(
            IClerkService clerkService,
            ICacheService cacheService)
        {
            _clerkService = clerkService;
            _cacheService = cacheService;
        }

        public async Task<ServiceResult<T>> GetClerkAsync<T>(CancellationToken cancellationToken)
            where T : CacheableLocalClerkBusinessModel
        {
            // Get current user from the service
            ServiceResult<ClerkAuthData> result = await _clerkService.GetCurrentUserAsync(cancellationToken);

            if (result.Exception != null)
            {
                // Errors carry only the response code and the exception, with no data.
                return new ServiceResult<T>(result.ResponseCode, result.Exception);
            }

            // if no current signed in user
            var authData = result.Response;
            if (authData == null)
            {
                // No signed-in user is not an error: the result holds default data with the
                // service's code, and the cache is left as it was.
                return new ServiceResult<T>(default, result.ResponseCode);
            }

            // clear current clerk entity
            _cacheService.Delete<T>();

            // Get full clerk
            async Task<ServiceResult<TLocal>> GetClerkAsyncInternal<TLocal>(ClerkAuthData authData)
                where TLocal : CacheableLocalClerkBusinessModel
            {
                // The local function reuses the outer cancellation token and looks the clerk up by
                // the user id from the auth data.
                ServiceResult<ClerkModel> result = await _clerkService.GetClerkAsync(authData.UserId, cancellationToken);
                if (result.Exception != null)
                {
                    return new ServiceResult<TLocal>(result.ResponseCode, result.Exception);
                }

                var clerk = result.Response;
                if (clerk != null)
                {
                    // T needs a public constructor that takes a ClerkBusinessModel; otherwise
                    // Activator.CreateInstance throws at run time.
                    var clerkBusinessModel = (TLocal)System.Activator.CreateInstance(typeof(TLocal), new BusinessLogic.Shared.ClerkBusinessLogic.ClerkBusinessModel(authData, clerk));

                    // The model is cached before it is returned, so later GetCurrentClerk calls
                    // see it.
                    _cacheService.Add(clerkBusinessModel);

                    return new ServiceResult<TLocal>(clerkBusinessModel, result.ResponseCode);
                }

                // A response with no clerk gives default data, and nothing is cached.
                return new ServiceResult<TLocal>(default, result.ResponseCode);
            }

            return await GetClerkAsyncInternal<T>(authData);
        }

        public ServiceResult<T> GetCurrentClerk<T>() where T : CacheableLocalClerkBusinessModel
        {
            var clerk = _cacheService.Get<T>();

            // The first cached entry is returned, or null when the cache has none; the code is
            // Unknown because no request was made.
            return new ServiceResult<T>(
                clerk == null ? default(T) : clerk.FirstOrDefault(),
                ApiService.Common.Enums.HttpResponseStatusCode.Unknown);
        }
    }
}
