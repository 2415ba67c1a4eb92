/*
 * Multiple-choice survey question whose answers are ordered by display index and toggled one at a
 * time. Selection state lives on the answer objects, so the selected count is recomputed on each
 * check rather than stored.
 */
using ApiService.DTO.CustomerSurvey;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.CoreModule.Models.Survey.Questions
{
	public class SolbeLioSurveyMultiSelectQuestion : SolbeLioSurveyQuestionBase<SolbeLioSurveyQuestionAnswer>
	{
		#region Fields

		private readonly byte _minAllowedAnswers;
		private readonly byte _maxAllowedAnswers;

		#endregion

		#region Properties

		public override bool IsCompleted
		{
			get
			{
				// A required question is complete once at least the minimum number of answers is
				// selected. With a minimum of 0, it is complete even when nothing is picked.
				return !IsRequired
					|| !(SelectedAnswerCount() < _minAllowedAnswers);
			}
		}

		public IReadOnlyList<SolbeLioSurveyQuestionAnswer> Answers { get; }

		#endregion

		#region Constructors

		public SolbeLioSurveyMultiSelectQuestion(CustomerSurveyQuestionModel customerSurveyQuestionModel) : base(customerSurveyQuestionModel)
		{
			_minAllowedAnswers = customerSurveyQuestionModel.MinAllowedAnswers;
			_maxAllowedAnswers = customerSurveyQuestionModel.MaxAllowedAnswers;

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
			// Answers not in this question's list are ignored, and no notification is raised.
			if (Answers.Contains(answer) == false)
			{
				return;
			}

			if (answer.IsSelected)
			{
				answer.IsSelected = false;
			}
			else
			{
				// Selecting beyond the maximum is refused without notice: with a maximum of 2 and
				// two answers picked, a third tap leaves the selection unchanged. A maximum of 0
				// blocks every selection.
				if (SelectedAnswerCount() < _maxAllowedAnswers)
				{
					answer.IsSelected = true;
				}
			}

			OnPropertyChanged(nameof(IsCompleted));
		}

		#endregion

		#region Private methods

		private int SelectedAnswerCount()
		{
			return Answers.Count(possibleAnswer => possibleAnswer.IsSelected);
		}

		#endregion
	}
}
