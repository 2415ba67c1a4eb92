using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Models.Survey;
using SolbeLio.CoreModule.Models.Survey.CommandModels;
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class SelectedAnswerToSetAnswerCommandModelConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    /// <summary>
    /// The question is matched only as SolbeLioSurveyQuestionBase of the exact
    /// SolbeLioSurveyQuestionAnswer type argument; questions with a different type argument are not
    /// found.
    /// </summary>
    public object? Convert(object?[]? values, Type targetType, object? parameter, CultureInfo culture)
    {
        if (values == null)
        {
            return null;
        }
        
        var answer = values.OfType<SolbeLioSurveyQuestionAnswer>().FirstOrDefault();
        var question = values.OfType<SolbeLioSurveyQuestionBase<SolbeLioSurveyQuestionAnswer>>().FirstOrDefault();

        if (question == null || answer == null)
        {
            // When the pair is incomplete, null is returned, so
            // the command receives no parameter.
            return null;
        }
        
        return new SetAnswerCommandModel(question, answer);
    }
    
    public object?[]? ConvertBack(object? value, Type?[] targetTypes, object? parameter, CultureInfo culture) => 
        throw new NotImplementedException("One way converter");
}
