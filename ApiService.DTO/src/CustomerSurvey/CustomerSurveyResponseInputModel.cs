/*
 * Submits a survey response as the survey id, an optional transaction id serialized as
 * "TransactionID", and the answers.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyResponseInputModel
    {
        #region Properties

        public int CustomerSurveyId { get; set; }

        [JsonProperty("TransactionID")]
        public long? TransactionId { get; set; }
        public IEnumerable<CustomerSurveyResponseAnswerInputModel> ResponseAnswers { get; set; }

        #endregion
    }
}
