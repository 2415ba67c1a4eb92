/*
 * Survey response kinds numbered 1 to 4; 0 has no name.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyResponseType
    {
        MultiSelect = 1,
        Ratio = 2,
        SingleSelect = 3,
        FreeText = 4,
    }
}
