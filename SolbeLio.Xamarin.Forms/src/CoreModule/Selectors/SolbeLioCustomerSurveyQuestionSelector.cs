/*
 * Picks which of four XAML-assigned templates renders a survey question, choosing by the question
 * object's runtime type and rejecting any other item.
 */
using System;
using SolbeLio.CoreModule.Models.Survey.Questions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Selectors;

public class SolbeLioCustomerSurveyQuestionSelector : DataTemplateSelector
{
    public DataTemplate MultiSelectTemplate { get; set; }
    public DataTemplate SingleSelectTemplate { get; set; }
    public DataTemplate RangeTemplate { get; set; }
    public DataTemplate FreeTextTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // Switch arms match in order, so an item that fits more than one listed type gets the
        // first match; unknown types, null included, throw.
        return item switch
        {
            SolbeLioSurveyMultiSelectQuestion => MultiSelectTemplate,
            SolbeLioSurveyRangeQuestion => RangeTemplate,
            SolbeLioFreeTextSurveyQuestion => FreeTextTemplate,
            SolbeLioSurveySingleSelectQuestion => SingleSelectTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(item), "item is not supported."),
        };
    }
}
