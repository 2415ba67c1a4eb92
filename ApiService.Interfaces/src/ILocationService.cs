/*
 * Declares location queries as request-info and async pairs covering opening hours, location lists
 * and two id-to-name lookups. Each Async method returns a ServiceResult around the payload type
 * its request-info partner is typed with.
 */
using ApiService.Core.DTO;
using ApiService.DTO.Args;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;

namespace ApiService.Interfaces
{
    public interface ILocationService
    {
        /// <summary>
        /// Duration is non-nullable and defaults to None, while the location-list methods use a
        /// nullable DurationEnum that defaults to null.
        /// </summary>
        GetRequestInfo<PaginatedList<OpeningHoursModel>> GetLocationOpeningHoursRequestInfo(
            int locationNo,
            DateTime? date = null,
            DurationEnum duration = DurationEnum.None);

        GetRequestInfo<IEnumerable<OnlineOrderingLocationModel>> GetLocationsRequestInfo(
            DateTime? dateToCheck = null,
            DurationEnum? duration = null);

        /// <summary>
        /// Both filters are optional. Results map long keys to string values, although locationNo
        /// elsewhere in this interface is int.
        /// </summary>
        GetRequestInfo<IDictionary<long, string>> GetLocationLookupRequestInfo(
            OnlineOrderingStatus? onlineOrderingStatus = null,
            TagFilterArgs tagFilterArgs = null);

        /// <summary>
        /// Takes no filters, unlike the location lookup.
        /// </summary>
        GetRequestInfo<IDictionary<long, string>> GetVenueLookupRequestInfo();

        Task<ServiceResult<PaginatedList<OpeningHoursModel>>> GetLocationOpeningHoursAsync(
            int locationNo,
            CancellationToken cancellationToken,
            DateTime? date = null,
            DurationEnum duration = DurationEnum.None);

        Task<ServiceResult<IEnumerable<OnlineOrderingLocationModel>>> GetLocationsAsync(
            CancellationToken cancellationToken,
            DateTime? dateToCheck = null,
            DurationEnum? duration = null);

        Task<ServiceResult<IDictionary<long, string>>> GetLocationLookupAsync(
            CancellationToken cancellationToken,
            OnlineOrderingStatus? onlineOrderingStatus = null,
            TagFilterArgs tagFilterArgs = null);

        Task<ServiceResult<IDictionary<long, string>>> GetVenueLookupAsync(
            CancellationToken cancellationToken);
    }
}
