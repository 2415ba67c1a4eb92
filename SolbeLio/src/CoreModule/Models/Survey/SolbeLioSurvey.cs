/*
 * Turns a survey API model into ordered question objects and trigger rules, and reports whether
 * every required question is answered. Answers go through SelectAnswer, which sets the answer on a
 * question of this survey and raises a change notification for IsCompleted. That notification is
 * needed because IsCompleted is computed on each read and never stored. The source model is kept
 * so that CleanCopy can rebuild the survey with new question objects.
 */
using ApiService.DTO.CustomerSurvey;
using ApiService.DTO.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Models.Survey.Questions;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.CoreModule.Models.Survey
{
    public class SolbeLioSurvey : NotifyPropertyChanged
    {
        private readonly CustomerSurveyModel _originalCustomerSurveyModel;

        public int Id { get; }
        /// <summary>
        /// With no required questions this is true, because All over an empty sequence returns
        /// true.
        /// </summary>
        public bool IsCompleted => Questions.Where(question => question.IsRequired).All(question => question.IsCompleted);
        public IReadOnlyList<ISolbeLioSurveyQuestion> Questions { get; }
        public IReadOnlyList<SolbeLioSurveyTriggerRule> TriggerRules { get; }

        public SolbeLioSurvey(CustomerSurveyModel customerSurveyModel)
        {
            _originalCustomerSurveyModel = customerSurveyModel;

            Id = customerSurveyModel.Id;
            // Questions are sorted by DisplayIndex before conversion, and any whose conversion
            // returns null are dropped; a null question list gives an empty list.
            Questions = (customerSurveyModel.Questions?.OrderBy(question => question.DisplayIndex).Select(question => question.ToSolbeLioCustomerSurveyQuestion()).Where(question => question != null)).ToReadOnlyList() ?? Enumerable.Empty<ISolbeLioSurveyQuestion>().ToReadOnlyList();
            TriggerRules = customerSurveyModel.TriggerRules?.Select(triggerRule => new SolbeLioSurveyTriggerRule(triggerRule)).ToReadOnlyList() ?? Enumerable.Empty<SolbeLioSurveyTriggerRule>().ToReadOnlyList();
        }

        public SolbeLioSurvey CleanCopy()
        {
            return new SolbeLioSurvey(_originalCustomerSurveyModel);
        }

        public void SelectAnswer<TAnswer>(SolbeLioSurveyQuestionBase<TAnswer> question, TAnswer answer)
        {
            // A question that is not in this survey is ignored, so no answer is set and no
            // notification is raised.
            if (!Questions.Contains(question))
                return;

            question.SetAnswer(answer);
            OnPropertyChanged(nameof(IsCompleted));
        }
    }
}
