/*
 * One order type at a terminal location: its description, future ordering window in days, ordering
 * time info, category, default preparation minutes and available pickup times.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Location;

namespace ApiService.DTO.OnlineOrder;

public class TerminalLocationOrderTypeModel
{
    public int Id { get; set; }
    public string? TypeDescription { get; set; }
    public bool IsEnabledForFutureOrdering { get; set; }
    /// <summary>
    /// Both day bounds are nullable, so either may be unset even when IsEnabledForFutureOrdering is
    /// true.
    /// </summary>
    public int? FutureOrderingMinDaysAhead { get; set; }
    public int? FutureOrderingMaxDaysAhead { get; set; }
    public IEnumerable<LocationOrderingTimeInfoModel>? OrderingTimeInfo { get; set; }

    /// <summary>
    /// Marked Obsolete with no message, so any use triggers a compiler warning.
    /// </summary>
    [Obsolete]
    public short? EstimatedWaitTimeMinutes { get; set; }
    public OrderTypeCategory Category { get; set; }
    public short? DefaultOnlineOrderPreparationTimeInMinutes { get; set; }
    public AvailablePickupTimeSchemaModel? AvailablePickupTimes { get; set; }
}
