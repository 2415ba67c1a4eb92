/*
 * Sunday to Saturday are 0 to 6, matching System.DayOfWeek; Everyday is 7.
 */
namespace ApiService.DTO.Enums
{
    public enum ScheduleDay
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Everyday
    }
}
