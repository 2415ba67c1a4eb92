/*
 * Defines one survey question: its wording, display order, whether it is required, its response
 * type and its limits, with possible answers nested below.
 */
using System.Collections.Generic;

using ApiService.DTO.Enums;

using Newtonsoft.Json;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyQuestionModel
    {
        #region Properties

        [JsonProperty("ID")]
        public int Id { get; set; }
        public int CustomerSurveyId { get; set; }
        public string CustomerFriendlyQuestion { get; set; }
        public byte DisplayIndex { get; set; }
        public bool IsRequired { get; set; }
        public CustomerSurveyResponseType ResponseType { get; set; }
        /// <summary>
        /// Byte fields cap answer counts, rating bounds and text limits at 255; the rating and text
        /// limits are nullable, so null differs from zero.
        /// </summary>
        public byte MinAllowedAnswers { get; set; }
        public byte MaxAllowedAnswers { get; set; } 
        public byte? RatingMinValue { get; set; }
        public byte? RatingMaxValue { get; set; }
        public byte? FreeTextLengthLimit { get; set; }
        public IEnumerable<CustomerSurveyQuestionPossibleAnswerModel> PossibleAnswers { get; set; }

        #endregion
    }
}
