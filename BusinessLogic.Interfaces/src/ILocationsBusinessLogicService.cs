using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using LocalStorageService.DTO.Location;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Location queries; each returns a ServiceResult and takes a cancellation token, and forceUpdate
  /// skips the cached copy.
  /// </summary>
  public interface ILocationsBusinessLogicService
  {
    /// <summary>
    /// Get Locations
    /// </summary>
    /// <param name="includeImage">Fetch Location images</param>
    /// <param name="forceUpdate">Bypass cache update</param>
    Task<ServiceResult<IEnumerable<T>>> GetAllLocationsAsync<T>(
      CancellationToken cancellationToken,
      bool includeImage = false, bool forceUpdate = false)
      where T : CacheableLocalOnlineOrderingLocationModel;

    /// <summary>
    /// Get Locations Opening Hours
    /// </summary>
    /// <param name="locationNo">Location Number</param>
    /// <param name="date">Date to retrive Opening Hours for (Optional - default is today's date)</param>
    /// <param name="duration">The duration of the Opening Hours to get (Optional)</param>
    /// <param name="forceUpdate">Bypass cache update</param>
    Task<ServiceResult<IEnumerable<T>>> GetLocationOpeningHoursAsync<T>(int locationNo,
      CancellationToken cancellationToken,
      DateTime? date = null,
      DurationEnum duration = default,
      bool forceUpdate = false)
      where T : CacheableLocalOpeningHoursModel;
  }
}
