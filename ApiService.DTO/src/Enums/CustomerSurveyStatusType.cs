/*
 * Survey lifecycle states with explicit values 0 to 4.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyStatusType
    {
        WorkingCopy = 0,
        Published = 1,
        Hidden = 2,
        Closed = 3,
        Deleted = 4,
    }
}
