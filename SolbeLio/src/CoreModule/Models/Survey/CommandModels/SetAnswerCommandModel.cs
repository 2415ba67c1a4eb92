/*
 * Readonly struct bundling a question whose answers are SolbeLioSurveyQuestionAnswer objects with
 * the answer to apply to it; both values are fixed at construction.
 */
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.CoreModule.Models.Survey.CommandModels
{
    public readonly struct SetAnswerCommandModel
	{
        public SolbeLioSurveyQuestionBase<SolbeLioSurveyQuestionAnswer> Question { get; }
        public SolbeLioSurveyQuestionAnswer Answer { get; }

        public SetAnswerCommandModel(
			SolbeLioSurveyQuestionBase<SolbeLioSurveyQuestionAnswer> question,
			SolbeLioSurveyQuestionAnswer answer)
        {
            Question = question;
            Answer = answer;
        }
    }
}
