using System;
using System.Collections.Generic;
using ApiService.DTO.Location;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Models;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Location data shared by location and future-ordering logic; IFutureOrderingLocation extends
  /// it.
  /// </summary>
  public interface ILocationModel
  {
    /// <summary>
    /// Location Number
    /// </summary>
    int LocationNo { get; }

    /// <summary>
    /// Timezone Id
    /// </summary>
    string TimeZoneId { get; }

    /// <summary>
    /// Trading Hours info
    /// </summary>
    IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; }

    /// <summary>
    /// Location closing time buffer (exlcuding online estimated time to be ready)
    /// </summary>
    TimeSpan ClosingTimeBuffer { get; }

    /// <summary>
    /// Opening Hours
    /// </summary>
    NorratecOpeningHoursModel? OpeningHours { get; }

    /// <summary>
    ///  Location Status
    /// </summary>
    LocationStatus Status { get; }

    /// <summary>
    /// Location position info
    /// </summary>
    NorratecPosition Position { get; }

    /// <summary>
    /// Location Address
    /// </summary>
    string Address { get; }

    /// <summary>
    /// Available Order Types for a specific location
    /// </summary>
    IReadOnlyList<INorratecOrderTypeModel> OrderTypes { get; }
  }
}
