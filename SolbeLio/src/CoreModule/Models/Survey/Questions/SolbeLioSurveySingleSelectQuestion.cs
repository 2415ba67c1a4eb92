/*
 * Single-choice survey question whose selection lives only on the answers' IsSelected flags.
 * SelectedAnswer is worked out on each read as the first flagged answer, so there is no separate
 * field to keep in sync.
 */
using ApiService.DTO.CustomerSurvey;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.CoreModule.Models.Survey.Questions
{
    public class SolbeLioSurveySingleSelectQuestion : SolbeLioSurveyQuestionBase<SolbeLioSurveyQuestionAnswer>
    {
		#region Properties

		public override bool IsCompleted
		{
			get
			{
				return !IsRequired
					|| SelectedAnswer is not null;
			}
		}

		public IReadOnlyList<SolbeLioSurveyQuestionAnswer> Answers { get; }
		public SolbeLioSurveyQuestionAnswer SelectedAnswer => Answers.FirstOrDefault(possibleAnswer => possibleAnswer.IsSelected);

		#endregion

		#region Constructors

		public SolbeLioSurveySingleSelectQuestion(CustomerSurveyQuestionModel customerSurveyQuestionModel) : base(customerSurveyQuestionModel)
		{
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

			// Tapping the selected answer clears it, leaving none selected, so a required question
			// becomes incomplete again.
			if (answer.IsSelected)
			{
				answer.IsSelected = false;
			}
			else
			{
				// Picking another answer sets its flag and clears all the others in one pass,
				// keeping at most one answer selected.
				foreach (var possibleAnswer in Answers)
				{
					possibleAnswer.IsSelected = possibleAnswer == answer;
				}
			}

			// SelectedAnswer is computed, so its change has to be announced by hand, before
			// IsCompleted, which depends on it.
			OnPropertyChanged(nameof(SelectedAnswer));
			OnPropertyChanged(nameof(IsCompleted));
		}

		#endregion
	}
}
