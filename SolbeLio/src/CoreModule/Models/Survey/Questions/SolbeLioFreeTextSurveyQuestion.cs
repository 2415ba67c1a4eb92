/*
 * Free-text survey question that holds the typed answer and reports when it is complete. The
 * length limit comes from the survey model and falls back to 255 when it is missing or zero. Every
 * text change re-raises IsCompleted.
 */
using ApiService.DTO.CustomerSurvey;
using System.Linq;

namespace SolbeLio.CoreModule.Models.Survey.Questions
{
    public class SolbeLioFreeTextSurveyQuestion : SolbeLioSurveyQuestionBase<string>
    {
		#region Constants

		private const int TextMaxLength = 255;

		#endregion

		#region Fields

		private string _answerText;

		#endregion

		#region Properties

		/// <summary>
		/// Optional questions are always complete. Required ones need between 1 and TextLengthLimit
		/// characters: with the 255 fallback, a 256-character answer is incomplete.
		/// </summary>
		public override bool IsCompleted
        {
            get
            {
                return !IsRequired
                    || AnswerText.Length > 0
                    && !(AnswerText.Length > TextLengthLimit);
            }
        }

        public SolbeLioSurveyQuestionAnswer AnswerToReturn { get; }
        public int TextLengthLimit { get; }
        public string AnswerText
        {
            get => _answerText;
            // A null answer is stored as an empty string, so the Length checks in IsCompleted
            // never see null.
            private set => SetProperty(ref _answerText, value ?? string.Empty, OnAnswerTextChanged);
        }

		#endregion

		#region Constructors

		public SolbeLioFreeTextSurveyQuestion(CustomerSurveyQuestionModel customerSurveyQuestionModel) : base(customerSurveyQuestionModel)
		{
			AnswerText = string.Empty;
			TextLengthLimit = customerSurveyQuestionModel.FreeTextLengthLimit.GetValueOrDefault();

			if (TextLengthLimit == 0)
			{
				TextLengthLimit = TextMaxLength;
			}

            // AnswerToReturn takes the first possible answer if there is one; otherwise it stays
            // null.
            var answer = customerSurveyQuestionModel.PossibleAnswers?.FirstOrDefault();

			if (answer is not null)
			{
				AnswerToReturn = new SolbeLioSurveyQuestionAnswer(answer);
			}
		}

		#endregion

		#region Methods

		public override void SetAnswer(string answer) => AnswerText = answer;

		#endregion

		#region Private methods

		private void OnAnswerTextChanged() => OnPropertyChanged(nameof(IsCompleted));

		#endregion
	}
}
