/*
 * Turns a survey question into the label a binding shows. A null question gives an empty string,
 * and an optional question gives its plain text. A required question has its text placed into a
 * localized format string.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class SolbeLioSurveyQuestionToFormattedQuestionConverter : BaseConverterOneWay<ISolbeLioSurveyQuestion, string>
{
    public override string DefaultConvertReturnValue { get; set; }
	
    public override string ConvertFrom(ISolbeLioSurveyQuestion? question, CultureInfo? culture)
    {
        if (question == null)
        {
            return string.Empty;
        }
		
        if (!question.IsRequired)
        {
            return question.Question;
        }
        
        // string.Format passes the question text as the format string's only argument, so it fills
        // placeholder {0}.
        return string.Format(TextResources.OrderFeedbackRequiredAnswerStringFormat, question.Question);
    }
}
