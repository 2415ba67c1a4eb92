/*
 * One possible answer to a survey question, with its id, display order, question id and
 * customer-facing text copied from the API model. IsSelected is its only mutable state and raises
 * change notifications through SetProperty.
 */
using ApiService.DTO.CustomerSurvey;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models.Survey
{
    public class SolbeLioSurveyQuestionAnswer : NotifyPropertyChanged
    {
        private bool _isSelected;

        public int Id { get; }
        public string Answer { get; }
        public int DisplayIndex { get; }
        public int SurveyQuestionId { get; }
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public SolbeLioSurveyQuestionAnswer(CustomerSurveyQuestionPossibleAnswerModel possibleAnswerModel)
        {
            Id = possibleAnswerModel.Id;
            DisplayIndex = possibleAnswerModel.DisplayIndex;
            Answer = possibleAnswerModel.CustomerFriendlyAnswer;
            SurveyQuestionId = possibleAnswerModel.SurveyQuestionId;
        }
    }
}
