/*
 * Carries one submitted survey answer: the question id plus an optional selected answer id and an
 * optional value.
 */
namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyResponseAnswerInputModel
    {
        #region Properties

        public int? SelectedQuestionAnswerId { get; set; }
        public int CustomerSurveyQuestionId { get; set; }
        public string? SelectedQuestionAnswerValue { get; set; }

        #endregion
    }
}
