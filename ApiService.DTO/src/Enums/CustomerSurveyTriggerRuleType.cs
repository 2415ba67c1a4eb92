/*
 * Survey trigger rule kinds; TransactionCountRule, value 0, is the only one.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyTriggerRuleType
    {
        TransactionCountRule = 0
    }
}
