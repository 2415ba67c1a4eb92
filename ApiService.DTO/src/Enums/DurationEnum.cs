/*
 * Duration units; None is last (3), so the default is Day.
 */
namespace ApiService.DTO.Enums
{
    public enum DurationEnum
    {
        Day,
        Week,
        Month,
        None
    }
}
