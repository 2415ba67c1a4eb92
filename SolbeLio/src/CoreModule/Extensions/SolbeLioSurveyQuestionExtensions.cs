/*
 * Flattens answered survey questions into answer rows for the response payload: each question is
 * dispatched on its concrete type to a converter that returns zero or more rows, and the combined
 * list drops null rows. Single-select and free-text questions give at most one row, while
 * multi-select and range questions give one per selected answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.CustomerSurvey;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.CoreModule.Extensions
{
    public static class SolbeLioSurveyQuestionExtensions
    {
        /// <summary>
        /// The result is materialised with ToList, so the converters run once here and an
        /// unsupported question throws at this call rather than on later enumeration.
        /// </summary>
        public static IEnumerable<CustomerSurveyResponseAnswerInputModel> ToCustomerSurveyResponseAnswersInputModels(
            this IEnumerable<ISolbeLioSurveyQuestion> questions)
            => questions
                .SelectMany(question => question.ToCustomerSurveyResponseAnswersInputModels())
                .Where(question => question is not null)
                .ToList();

        /// <summary>
        /// Any question type outside the four handled ones throws ArgumentOutOfRangeException.
        /// </summary>
        private static IEnumerable<CustomerSurveyResponseAnswerInputModel> ToCustomerSurveyResponseAnswersInputModels(
            this ISolbeLioSurveyQuestion question)
            => question switch
            {
                SolbeLioSurveySingleSelectQuestion r => r.ToCustomerSurveyResponseAnswerInputModels(),
                SolbeLioSurveyMultiSelectQuestion r => r.ToCustomerSurveyResponseAnswerInputModels(),
                SolbeLioSurveyRangeQuestion r => r.ToCustomerSurveyResponseAnswerInputModels(),
                SolbeLioFreeTextSurveyQuestion r => r.ToCustomerSurveyResponseAnswerInputModels(),
                _ => throw new ArgumentOutOfRangeException(nameof(question), "question is not supported.")
            };

        /// <summary>
        /// No selection gives an empty sequence; otherwise the single row takes its question id
        /// from the selected answer itself.
        /// </summary>
        private static IEnumerable<CustomerSurveyResponseAnswerInputModel> ToCustomerSurveyResponseAnswerInputModels(
            this SolbeLioSurveySingleSelectQuestion question)
            => question.SelectedAnswer is null
                ? Enumerable.Empty<CustomerSurveyResponseAnswerInputModel>()
                : new List<CustomerSurveyResponseAnswerInputModel>
                {
                    new()
                    {
                        CustomerSurveyQuestionId = question.SelectedAnswer.SurveyQuestionId,
                        SelectedQuestionAnswerId = question.SelectedAnswer.Id
                    }
                };

        /// <summary>
        /// Each selected answer becomes its own row, with the question id read from that answer.
        /// </summary>
        private static IEnumerable<CustomerSurveyResponseAnswerInputModel> ToCustomerSurveyResponseAnswerInputModels(
            this SolbeLioSurveyMultiSelectQuestion question)
            => question.Answers
                .Where(answer => answer.IsSelected)
                .Select(answer => new CustomerSurveyResponseAnswerInputModel
                {
                    CustomerSurveyQuestionId = answer.SurveyQuestionId,
                    SelectedQuestionAnswerId = answer.Id
                })
                .ToList();

        /// <summary>
        /// Rows here also carry the answer's value, but the question id for every row is read from
        /// question.SelectedAnswer, not from each answer.
        /// </summary>
        private static IEnumerable<CustomerSurveyResponseAnswerInputModel> ToCustomerSurveyResponseAnswerInputModels(
            this SolbeLioSurveyRangeQuestion question)
            => question.Answers
                .Where(answer => answer.IsSelected)
                .Select(answer => new CustomerSurveyResponseAnswerInputModel
                {
                    CustomerSurveyQuestionId = question.SelectedAnswer.SurveyQuestionId,
                    SelectedQuestionAnswerId = answer.Id,
                    SelectedQuestionAnswerValue = answer.Answer
                })
                .ToList();

        /// <summary>
        /// Nothing is sent when there is no answer to return or the text is null or empty;
        /// whitespace-only text still produces a row carrying the typed text as its value.
        /// </summary>
        private static IEnumerable<CustomerSurveyResponseAnswerInputModel> ToCustomerSurveyResponseAnswerInputModels(
            this SolbeLioFreeTextSurveyQuestion question)
            => question.AnswerToReturn is null || string.IsNullOrEmpty(question.AnswerText)
                ? Enumerable.Empty<CustomerSurveyResponseAnswerInputModel>()
                : new List<CustomerSurveyResponseAnswerInputModel>
                {
                    new()
                    {
                        CustomerSurveyQuestionId = question.AnswerToReturn.SurveyQuestionId,
                        SelectedQuestionAnswerId = question.AnswerToReturn?.Id ?? 1,
                        SelectedQuestionAnswerValue = question.AnswerText
                    }
                };
    }
}
