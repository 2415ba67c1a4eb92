/*
 * Fetches release info with the request that the auth service builds, and turns it into an ApiInfo
 * that pairs the reported API version with those requested features that this version supports.
 * Both public methods build the same request and pass the caller's feature list as the argument,
 * which comes back to ConvertPayloadToModelAsync with the payload. CheckApiInfoAsync awaits one
 * result, and GetApiInfoObservable returns an observable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using NORRATEC.Interfaces.Attributes;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;

namespace ApiService.Services.Assignments
{
    public sealed class ApiInfoAssignment : TransparentServiceAssignment<ApiInfoSubject, ApiInfo, ReleaseInfo, IEnumerable<Feature>>
    {
        private readonly IAuthService _authService;

        public ApiInfoAssignment(
            IMitarelLogger logger,
            IMitarelInternetConnectionHelper internetConnectionHelper,
            IRequestHandler requestHandler,
            ApiInfoSubject apiInfoSubject,
            IAuthService authService,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider)
            : base(apiInfoSubject, defaultValue: default, requestHandler, serviceAssignmentSemaphoreProvider, logger, internetConnectionHelper)
        {
            _authService = authService;
        }

        /// <summary>
        /// The feature list goes in as the argument, so it is what ConvertPayloadToModelAsync
        /// filters against the version in the payload.
        /// </summary>
        public async Task<ApiInfo> CheckApiInfoAsync(IEnumerable<Feature> featuresToCheck, bool forceRefresh, CancellationToken cancellationToken)
        {
            return await RunAsync(_authService.GetReleaseInfoRequestInfo(), cancellationToken, forceRefresh, featuresToCheck);
        }

        public IObservable<ApiInfo> GetApiInfoObservable(IEnumerable<Feature> featuresToCheck, bool forceRefresh, CancellationToken cancellationToken)
        {
            return RunWithObservable(_authService.GetReleaseInfoRequestInfo(), cancellationToken, forceRefresh, featuresToCheck);
        }

        protected override ValueTask<ApiInfo> ConvertPayloadToModelAsync(ReleaseInfo payload, IEnumerable<Feature> argument, CancellationToken cancellationToken, bool forceRefresh)
        {
            var apiVersion = new ApiVersion(payload.Version);

            // A feature is kept only when the API version is at least the version in its
            // MinimumApiVersion attribute, so a feature whose minimum is above the version the API
            // reports is left out. ToList runs the filter once, so the ApiInfo holds a fixed list
            // rather than a query that runs again on each enumeration.
            var featuresToCheck = argument.Where(featureToCheck => apiVersion >= featureToCheck.GetEnumValueAttribute<MinimumApiVersionAttribute>().Version).ToList();

            // The result is ready at once, so it is wrapped in a ValueTask without starting any
            // asynchronous work.
            return new ValueTask<ApiInfo>(new ApiInfo(apiVersion, featuresToCheck));
        }
    }
}
