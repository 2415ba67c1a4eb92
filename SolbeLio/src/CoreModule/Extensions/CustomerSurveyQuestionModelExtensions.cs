/*
 * Turns a survey question DTO into the app question model that matches its response type.
 */
using System;
using ApiService.DTO.CustomerSurvey;
using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.CoreModule.Extensions;

public static class CustomerSurveyQuestionModelExtensions
{
    public static ISolbeLioSurveyQuestion? ToSolbeLioCustomerSurveyQuestion(this CustomerSurveyQuestionModel question)
    {
        // Ratio answers map to the range question; any response type not listed here yields null
        // rather than throwing, so callers must check for a missing question.
        ISolbeLioSurveyQuestion? solbeLioCustomerSurveyQuestion = question.ResponseType switch
        {
            CustomerSurveyResponseType.MultiSelect => new SolbeLioSurveyMultiSelectQuestion(question),
            CustomerSurveyResponseType.Ratio => new SolbeLioSurveyRangeQuestion(question),
            CustomerSurveyResponseType.SingleSelect => new SolbeLioSurveySingleSelectQuestion(question),
            CustomerSurveyResponseType.FreeText => new SolbeLioFreeTextSurveyQuestion(question),
            _ => null
        };
        return solbeLioCustomerSurveyQuestion;
    }
}
