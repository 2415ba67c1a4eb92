/*
 * Defines a selectable answer for a survey question, with display text, description, order and any
 * recorded response answers.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyQuestionPossibleAnswerModel
    {
        #region Properties

        [JsonProperty("ID")]
        public int Id { get; set; }

        /// <summary>
        /// Serialized as "SurveyQuestionID", so the JSON name differs from the property name.
        /// </summary>
        [JsonProperty("SurveyQuestionID")]
        public int SurveyQuestionId { get; set; }

        public string CustomerFriendlyAnswer { get; set; }
        public string CustomerFriendlyAnswerDescription { get; set; }
        public byte DisplayIndex { get; set; }
        public IEnumerable<CustomerSurveyResponseAnswerModel>? Answers { get; set; }

        #endregion
    }
}
