/*
 * Events that can trigger a survey, with explicit values 0 to 2.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyTriggerEvent
    {
        AppOpened = 0,
        OrderPlaced = 1,
        OrderFinalized = 2
    }
}
