/*
 * Holds a survey trigger rule: rule type, event, a TriggerAfterCount byte limited to 0 through
 * 255, and an int TriggerCurrentCount; nothing here compares the two.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyTriggerRuleModel
    {
        #region Properties

        public int Id { get; set; }
        public int CustomerSurveyId { get; set; }
        public CustomerSurveyTriggerRuleType Type { get; set; }
        public CustomerSurveyTriggerEvent TriggerEvent { get; set; }
        public byte TriggerAfterCount { get; set; }
        public int TriggerCurrentCount { get; set; }

        #endregion
    }
}
