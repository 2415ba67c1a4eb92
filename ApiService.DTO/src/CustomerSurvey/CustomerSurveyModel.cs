/*
 * Describes a customer survey with creation and change audit fields, customer-facing name and
 * description, target, type and status. Its questions, app assignments and trigger rules are
 * nested collections.
 */
using System;
using System.Collections.Generic;

using ApiService.DTO.Enums;

using Newtonsoft.Json;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyModel
    {
        public DateTime CreatedDate { get; set; }
        public long CreatedByClerkId { get; set; }
        public DateTime? LastChanged { get; set; }
        public long? LastChangedByClerkId { get; set; }

        #region Properties

        /// <summary>
        /// Json.NET reads and writes this as "ID" rather than "Id"; the question and
        /// possible-answer models use the same mapping.
        /// </summary>
        [JsonProperty("ID")]
        public int Id { get; set; }
        public string Name { get; set; }
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public CustomerSurveyTargetedCustomers TargetedCustomers { get; set; }
        public CustomerSurveyType Type { get; set; }
        public CustomerSurveyStatusType Status { get; set; }
        public IEnumerable<CustomerSurveyQuestionModel> Questions { get; set; }
        public IEnumerable<CustomerSurveyAssignmentModel> Assignments { get; set; }
        public IEnumerable<CustomerSurveyTriggerRuleModel> TriggerRules { get; set; }

        #endregion
    }
}
