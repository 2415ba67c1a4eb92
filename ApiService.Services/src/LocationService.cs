/*
 * Builds and runs read-only GET requests for location data. These cover opening hours for one
 * location, the list of online-ordering locations, and lookups that return id-to-name dictionaries
 * for locations and venues. Each async method sends the request from its matching RequestInfo
 * method, with the caller's cancellation token, through the shared request handler. BaseUrl is not
 * overridden here, so each builder appends its own path segments.
 */
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Args;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static ApiService.Core.Extensions.FlurlExtensions;

namespace ApiService.Services
{
    public class LocationService : TaskApiServiceBase, ILocationService
    {
        private const string Terminals = "terminals";
        private const string Duration = "duration";
        private const string Lookup = "lookup";

        public LocationService(IRequestHandler requestHandler, IAppAuthModel appAuthModel)
            : base(requestHandler, appAuthModel)
        {

        }

        /// <summary>
        /// Duration defaults to Day here and is always sent. In GetLocationsAsync it is optional
        /// and left out when null.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<OpeningHoursModel>>> GetLocationOpeningHoursAsync(int locationNo, CancellationToken cancellationToken,
            DateTime? date = null, DurationEnum duration = DurationEnum.Day) => await _requestHandler.ExecuteAsync(GetLocationOpeningHoursRequestInfo(locationNo, date, duration), cancellationToken);

        public async Task<ServiceResult<IEnumerable<OnlineOrderingLocationModel>>> GetLocationsAsync(CancellationToken cancellationToken,
            DateTime? dateToCheck = null, DurationEnum? duration = null) => await _requestHandler.ExecuteAsync(GetLocationsRequestInfo(dateToCheck, duration), cancellationToken);

        public async Task<ServiceResult<IDictionary<long, string>>> GetLocationLookupAsync(CancellationToken cancellationToken,
            OnlineOrderingStatus? onlineOrderingStatus = null, TagFilterArgs tagFilterArgs = null) => await _requestHandler.ExecuteAsync(GetLocationLookupRequestInfo(onlineOrderingStatus, tagFilterArgs), cancellationToken);

        public async Task<ServiceResult<IDictionary<long, string>>> GetVenueLookupAsync(CancellationToken cancellationToken) => await _requestHandler.ExecuteAsync(GetVenueLookupRequestInfo(), cancellationToken);

        public GetRequestInfo<PaginatedList<OpeningHoursModel>> GetLocationOpeningHoursRequestInfo(int locationNo, DateTime? date = null, DurationEnum duration = DurationEnum.Day)
        {
            // For locationNo 7 and the default duration, this produces
            // terminals/locations/7/openingHours?duration=Day after the base URL.
            Url url = BaseUrl.AppendPathSegments(Terminals, "locations", locationNo, "openingHours")
                .SetQueryParam(Duration, duration);

            // Date is added only when supplied. The result of SetQueryParam is not reassigned, so
            // this relies on Flurl changing the Url object in place.
            if (date.HasValue)
                url.SetQueryParam(nameof(date), date.Value.ToUrlParameter(false), false);

            return new GetRequestInfo<PaginatedList<OpeningHoursModel>>(url);
        }

        /// <summary>
        /// Both filters are optional, and each is added only when it has a value. With no arguments
        /// the request is plain terminals/onlineOrderingLocations.
        /// </summary>
        public GetRequestInfo<IEnumerable<OnlineOrderingLocationModel>> GetLocationsRequestInfo(DateTime? dateToCheck = null, DurationEnum? duration = null)
        {
            Url url = BaseUrl.AppendPathSegments(Terminals, "onlineOrderingLocations");

            if (dateToCheck.HasValue)
                url.SetQueryParam(nameof(dateToCheck), dateToCheck.Value.ToUrlParameter(false), false);

            // The query key is the shared "duration" constant, not nameof, so it matches the key
            // used for opening hours.
            if (duration.HasValue)
                url.SetQueryParam(Duration, duration.Value);

            return new GetRequestInfo<IEnumerable<OnlineOrderingLocationModel>>(url);
        }

        /// <summary>
        /// The status key comes from nameof. Tag filters are added to the query by the
        /// SetTagFilterArgsQueryParam extension.
        /// </summary>
        public GetRequestInfo<IDictionary<long, string>> GetLocationLookupRequestInfo(OnlineOrderingStatus? onlineOrderingStatus = null, TagFilterArgs tagFilterArgs = null)
            => new GetRequestInfo<IDictionary<long, string>>(BaseUrl
                .AppendPathSegments(Lookup, "location")
                .SetQueryParam(nameof(onlineOrderingStatus), onlineOrderingStatus)
                .SetTagFilterArgsQueryParam(tagFilterArgs));

        /// <summary>
        /// Takes no filters and only differs from the location lookup by its final path segment.
        /// </summary>
        public GetRequestInfo<IDictionary<long, string>> GetVenueLookupRequestInfo()
            => new GetRequestInfo<IDictionary<long, string>>(BaseUrl
                .AppendPathSegments(Lookup, "venue"));
    }
}
