/*
 * Survey question in which one answer from an ordered list is chosen and tracked in
 * SelectedAnswer. Setting it syncs every answer's IsSelected flag and re-raises IsCompleted, so
 * the flags and the property agree.
 */
using ApiService.DTO.CustomerSurvey;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.CoreModule.Models.Survey.Questions
{
	public class SolbeLioSurveyRangeQuestion : SolbeLioSurveyQuestionBase<SolbeLioSurveyQuestionAnswer>
	{
		#region Fields

		private SolbeLioSurveyQuestionAnswer _selectedAnswer;

		#endregion

		#region Properties

		public override bool IsCompleted
		{
			get
			{
				// SetAnswer accepts only answers from the list, so a picked answer cannot be
				// cleared to null, and a required question stays complete once answered.
				return !IsRequired
					|| SelectedAnswer is not null;
			}
		}

		public IReadOnlyList<SolbeLioSurveyQuestionAnswer> Answers { get; }
		public SolbeLioSurveyQuestionAnswer SelectedAnswer
		{
			get => _selectedAnswer;
			private set => SetProperty(ref _selectedAnswer, value, OnSelectedAnswerChanged);
		}

		#endregion

		#region Constructors

		public SolbeLioSurveyRangeQuestion(CustomerSurveyQuestionModel customerSurveyQuestionModel) : base(customerSurveyQuestionModel)
		{
			// Sorted by DisplayIndex; when PossibleAnswers is null, the list is empty and every
			// SetAnswer call is ignored.
			Answers = customerSurveyQuestionModel
				.PossibleAnswers
				?.OrderBy(possibleAnswer => possibleAnswer.DisplayIndex)
				.Select(possibleAnswer => new SolbeLioSurveyQuestionAnswer(possibleAnswer))
				.ToReadOnlyList()
				?? Enumerable.Empty<SolbeLioSurveyQuestionAnswer>().ToReadOnlyList();
		}

		#endregion

		#region Methods

		public override void SetAnswer(SolbeLioSurveyQuestionAnswer answer)
		{
			if (Answers.Contains(answer) == false)
			{
				return;
			}

			// Unlike the single-select question, choosing the current answer again does not
			// deselect it.
			SelectedAnswer = answer;
		}

		#endregion

		#region Private methods

		private void OnSelectedAnswerChanged()
		{
			foreach (var answer in Answers)
			{
				answer.IsSelected = answer == SelectedAnswer;
			}

			OnPropertyChanged(nameof(IsCompleted));
		}

		#endregion
	}
}
