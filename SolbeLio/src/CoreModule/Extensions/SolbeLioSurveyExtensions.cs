/*
 * Builds the survey response payload for a survey id and optional transaction id, either with no
 * answers or with answers converted from its questions.
 */
using System.Linq;
using ApiService.DTO.CustomerSurvey;
using SolbeLio.CoreModule.Models.Survey;

namespace SolbeLio.CoreModule.Extensions
{
    public static class SolbeLioSurveyExtensions
    {
        public static CustomerSurveyResponseInputModel ToEmptyCustomerSurveyResponseInputModel(this SolbeLioSurvey survey, long? transactionId = default)
            => new()
            {
                CustomerSurveyId = survey.Id,
                TransactionId = transactionId,
                ResponseAnswers = Enumerable.Empty<CustomerSurveyResponseAnswerInputModel>()
            };

        /// <summary>
        /// Only questions flagged completed are converted; each may yield several answer rows, and
        /// an unsupported question type throws.
        /// </summary>
        public static CustomerSurveyResponseInputModel ToCustomerSurveyResponseInputModel(this SolbeLioSurvey survey, long? transactionId = default)
            => new()
            {
                CustomerSurveyId = survey.Id,
                TransactionId = transactionId,
                ResponseAnswers = survey.Questions.Where(question => question.IsCompleted).ToCustomerSurveyResponseAnswersInputModels()
            };
    }
}
