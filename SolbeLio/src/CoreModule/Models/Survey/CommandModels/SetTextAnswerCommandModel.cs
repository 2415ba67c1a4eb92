/*
 * Readonly struct pairing a free-text survey question with the text to set as its answer; neither
 * value is checked or changed here.
 */
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.CoreModule.Models.Survey.CommandModels
{
    public readonly struct SetTextAnswerCommandModel
	{
        public SolbeLioFreeTextSurveyQuestion Question { get; }
        public string Text { get; }

        public SetTextAnswerCommandModel(
			SolbeLioFreeTextSurveyQuestion question,
			string text)
        {
            Text = text;
            Question = question;
        }
    }
}
