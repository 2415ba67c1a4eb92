/*
 * Builds the pickup time windows a customer can choose for future orders of an order type.
 * GetFutureOrderingTimes keeps the days whose distance from today lies in the configured range.
 * For each kept day it computes a start time from opening or from the current time, plus offsets.
 * It computes an end time bounded by the closing time less an offset, rounded down to the
 * configured interval. Days whose window comes out empty or already over are dropped. An
 * unconfigured type gives null, while any exception is logged and gives an empty list.
 */
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Shared.FutureOrdering;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Extensions;
using MITAREL.Agnostics.Abstractions.Helpers;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace BusinessLogic.Services.FutureOrdering;

public sealed class FutureOrderingBusinessLogic : IFutureOrderingBusinessLogic
{
  private readonly IMitarelLogger _logger;
  private readonly IFutureOrderingConfiguration _futureOrderingConfiguration;

  public FutureOrderingBusinessLogic(IMitarelLogger logger, IFutureOrderingConfiguration futureOrderingConfiguration)
  {
    _logger = logger;
    _futureOrderingConfiguration = futureOrderingConfiguration;
  }

  /// <inheritdoc />
  public IEnumerable<FutureOrderingPickUpTimesModel> GetFutureOrderingTimes(IFutureOrderingOrderType orderType)
  {
    try
    {
      // Returns null rather than an empty list when the type isn't set up; a tick length of zero
      // or less is rejected since it is the step used for start times and is passed to each
      // result.
      if (!orderType.IsFutureOrderingConfigured() || !orderType.IsEnabledForFutureOrdering || orderType.OrderingTimeInfo.IsNullOrEmpty() || orderType.AvailablePickupTimeSchema.NextTickInMinutes <= 0)
        return null;

      var currentDateTime = DateTimeProvider.Now;
      // A positive max-days-ahead value switches GetEndTime to a window that runs to the closing
      // time instead of a fixed duration from the start.
      var hasFutureDaysOrderConfig = orderType.FutureOrderingMaxDaysAhead > 0;

      // Null results for empty windows are removed by the second Where, and ToList runs the lazy
      // query inside the try so its exceptions are caught here.
      return orderType.OrderingTimeInfo.Where(timeInfo => FitsFutureOrderingDays(timeInfo, orderType, currentDateTime)).Select(timeInfo => CreateFutureOrderingPickUpModel(timeInfo, currentDateTime, orderType.AvailablePickupTimeSchema, hasFutureDaysOrderConfig))
        .Where(pickUpTimes => pickUpTimes is not null).ToList();
    }
    catch (Exception exception)
    {
      _logger.Error(exception);

      // Failures give an empty list, unlike the null returned above for an unconfigured type.
      return Array.Empty<FutureOrderingPickUpTimesModel>();
    }
  }

  private FutureOrderingPickUpTimesModel CreateFutureOrderingPickUpModel(LocationOrderingTimeInfoModel timeInfo, DateTime currentDateTime, AvailablePickupTimeSchemaModel pickupTimeSchema, bool hasFutureDaysOrderConfig)
  {
    var startTime = GetStartTime(timeInfo, currentDateTime, pickupTimeSchema);
    var endTime = GetEndTime(timeInfo, pickupTimeSchema, hasFutureDaysOrderConfig, startTime);

    // Example: start 14:00 with end 13:45 is dropped; for today, an end of 11:30 when it is
    // already 12:00 is dropped too.
    if (endTime <= startTime || (currentDateTime.Date == timeInfo.Date.Date && endTime < currentDateTime.TimeOfDay))
      return null;

    return new FutureOrderingPickUpTimesModel(timeInfo.Date, startTime, endTime, pickupTimeSchema.NextTickInMinutes);
  }

  private TimeSpan GetEndTime(LocationOrderingTimeInfoModel timeInfo, AvailablePickupTimeSchemaModel pickupTimeSchema, bool hasFutureDaysOrderConfig, TimeSpan startTime)
  {
    var closeTime = GetCloseTime(timeInfo, pickupTimeSchema);

    // Without a days-ahead config the window is OrderingTimeDuration long but never past the close
    // time, e.g. start 20:00, duration 3 hours, close 21:45 gives 21:45.
    if (!hasFutureDaysOrderConfig)
    {
      var endTimeDuration = startTime.Add(_futureOrderingConfiguration.OrderingTimeDuration);

      return endTimeDuration > closeTime ? closeTime : endTimeDuration;
    }

    // With the config the window runs to the close time; if start is already later, end equals
    // start and the caller drops the day.
    return startTime > closeTime ? startTime : closeTime;
  }

  private TimeSpan GetCloseTime(LocationOrderingTimeInfoModel timeInfo, AvailablePickupTimeSchemaModel pickupTimeSchema)
  {
    var closeTime = timeInfo.ClosingTime.Add(TimeSpan.FromMinutes(-pickupTimeSchema.OrderingTimeEndOffsetInMinutes));

    // Steps back to a whole interval only when the minutes don't divide by the interval.
    // Example: close 22:00, offset 15 gives 21:45, which stays; offset 20 gives 21:40, and with
    // interval 15 that becomes 21:30.
    return closeTime.Minutes % _futureOrderingConfiguration.Interval != 0 ? closeTime.Add(-TimeSpan.FromMinutes(closeTime.Minutes % _futureOrderingConfiguration.Interval)) : closeTime;
  }

  private static TimeSpan GetStartTime(LocationOrderingTimeInfoModel timeInfo, DateTime currentDateTime, AvailablePickupTimeSchemaModel pickupTimeSchema)
  {
    // Future days, or today before opening, start at opening plus the start offset; once today's
    // opening has passed, the current time of day is used without the start offset.
    var timeOfDay = timeInfo.Date.Date != currentDateTime.Date || currentDateTime.Date.Add(timeInfo.OpeningTime) > currentDateTime ? timeInfo.OpeningTime.Add(TimeSpan.FromMinutes(pickupTimeSchema.OrderingTimeStartOffsetInMinutes)) : currentDateTime.TimeOfDay;

    // Adds the first-tick delay, then passes the result through RoundUp with the tick length.
    return timeOfDay.Add(TimeSpan.FromMinutes(pickupTimeSchema.DelayFirstTickAfterAsapInMinutes)).RoundUp(pickupTimeSchema.NextTickInMinutes);
  }

  private static bool FitsFutureOrderingDays(LocationOrderingTimeInfoModel timeInfo, IFutureOrderingOrderType orderType, DateTime currentDateTime)
  {
    // Whole-day distance from today must lie between min and max days ahead inclusive, e.g. min 0
    // and max 2 keeps today, tomorrow and the day after; with max 0 only today can pass.
    return timeInfo.OpeningTime < timeInfo.ClosingTime && (int)(timeInfo.Date - currentDateTime.Date).TotalDays >= orderType.FutureOrderingMinDaysAhead && (int)(timeInfo.Date - currentDateTime.Date).TotalDays <= orderType.FutureOrderingMaxDaysAhead;
  }
}
