/*
 * Shared base for survey questions. It copies the id, question text and required flag from the
 * survey model. Each subclass defines its answer type, how SetAnswer applies an answer and when
 * IsCompleted holds.
 */
using ApiService.DTO.CustomerSurvey;
using SolbeLio.CoreModule.Interfaces.Models;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models.Survey.Questions
{
	public abstract class SolbeLioSurveyQuestionBase<TAnswer> : NotifyPropertyChanged, ISolbeLioSurveyQuestion
	{
		public int Id { get; }

		public string Question { get; }

		public bool IsRequired { get; }

		public abstract bool IsCompleted { get; }

		protected SolbeLioSurveyQuestionBase(CustomerSurveyQuestionModel customerSurveyQuestionModel)
		{
			Id = customerSurveyQuestionModel.Id;
			Question = customerSurveyQuestionModel.CustomerFriendlyQuestion;
			IsRequired = customerSurveyQuestionModel.IsRequired;
		}

		public abstract void SetAnswer(TAnswer answer);
	}
}
