/*
 * Pairs a survey question with a selected answer found among the multi-binding values and wraps
 * them in a SetAnswerCommandModel.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using global::Xamarin.CommunityToolkit.Extensions.Internals;
    using SolbeLio.CoreModule.Models.Survey;
    using SolbeLio.CoreModule.Models.Survey.CommandModels;
    using SolbeLio.CoreModule.Models.Survey.Questions;

    public class SelectedAnswerToSetAnswerCommandModelConverter : MultiValueConverterExtension, global::Xamarin.Forms.IMultiValueConverter
    {
        #region IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values is null)
            {
                // A null array yields null, while other missing inputs are handled below.
                return null;
            }

            var answer = values?.OfType<SolbeLioSurveyQuestionAnswer>().FirstOrDefault();
            // Matches only questions whose generic argument is exactly
            // SolbeLioSurveyQuestionAnswer. Question types built on other answer types are not
            // found.
            var question = values?.OfType<SolbeLioSurveyQuestionBase<SolbeLioSurveyQuestionAnswer>>().FirstOrDefault();

            if (question is null || answer is null)
            {
                // If either part is missing, the raw values array is returned instead of null, so
                // the consumer receives an object[] rather than a model.
                return values;
            }

            // The first question and the first answer of the expected types are paired, whatever
            // their binding order.
            return new SetAnswerCommandModel(question, answer);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }

        #endregion
    }
}
