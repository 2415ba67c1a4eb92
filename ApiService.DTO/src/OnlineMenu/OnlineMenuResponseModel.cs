/*
 * One online menu with its name, an optional virtual location number, its pages, optional start
 * and end times, and a day of week from the ScheduleDay enum.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineMenu;

public class OnlineMenuResponseModel
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;
    public int? VirtualLocationNo { get; set; }
    public IEnumerable<OnlineMenuPageResponseModel>? Pages { get; set; }
    public TimeSpan? StartTime { get; set; }
    public TimeSpan? EndTime { get; set; }
    public ScheduleDay DayOfWeek { get; set; }
}
