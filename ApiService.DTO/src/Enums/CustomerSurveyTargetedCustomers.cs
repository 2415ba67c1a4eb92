/*
 * Which customers a survey targets; All is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyTargetedCustomers
    {
        All = 0,
        RegisteredMembersOnly = 1,
        UnregisteredCustomersOnly = 2
    }
}
