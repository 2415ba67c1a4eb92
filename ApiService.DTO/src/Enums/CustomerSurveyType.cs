/*
 * Survey kind: Default (0) or Template (1).
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyType
    {
        Default,
        Template
    }
}
