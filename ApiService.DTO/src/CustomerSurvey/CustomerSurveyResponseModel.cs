/*
 * Stores a survey response: its id, survey, optional transaction (JSON name "TransactionID") and
 * optional member, the response date and the recorded answers.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyResponseModel
    {
        #region Properties

        public long Id { get; set; }
        public int CustomerSurveyId { get; set; }

        [JsonProperty("TransactionID")]
        public long? TransactionId { get; set; }
        public long? MemberId { get; set; }
        public DateTime ResponseDate { get; set; }
        public IEnumerable<CustomerSurveyResponseAnswerModel> ResponseAnswers { get; set; }

        #endregion
    }
}
