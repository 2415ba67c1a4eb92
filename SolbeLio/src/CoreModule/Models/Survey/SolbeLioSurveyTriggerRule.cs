/*
 * Copies a survey trigger rule from the API model: the trigger event, the after-count threshold
 * and the current count, all unchanged. No comparison between the counts happens here.
 */
using ApiService.DTO.CustomerSurvey;
using ApiService.DTO.Enums;

namespace SolbeLio.CoreModule.Models.Survey
{
    public class SolbeLioSurveyTriggerRule
    {
        public CustomerSurveyTriggerEvent TriggerEvent { get; }
        /// <summary>
        /// Being a byte, this threshold can only range from 0 to 255.
        /// </summary>
        public byte TriggerAfterCount { get; }
        public int TriggerCurrentCount { get; }

        public SolbeLioSurveyTriggerRule(CustomerSurveyTriggerRuleModel triggerRuleModel)
        {
            TriggerEvent = triggerRuleModel.TriggerEvent;
            TriggerAfterCount = triggerRuleModel.TriggerAfterCount;
            TriggerCurrentCount = triggerRuleModel.TriggerCurrentCount;
        }
    }
}
