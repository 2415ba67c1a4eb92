/*
 * Stores one recorded survey answer tied to its response and question, with an optional selected
 * answer id and an optional value.
 */
namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyResponseAnswerModel
    {
        #region Properties

        public long Id { get; set; }
        public long SurveyResponseId { get; set; }
        public int? SelectedQuestionAnswerId { get; set; }
        public string? SelectedQuestionAnswerValue { get; set; }
        public int CustomerSurveyQuestionId { get; set; }

        #endregion
    }
}
