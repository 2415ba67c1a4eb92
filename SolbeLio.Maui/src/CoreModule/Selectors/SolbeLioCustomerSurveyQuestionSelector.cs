/*
 * Chooses the DataTemplate for a survey question by its runtime type, mapping four question
 * classes to four template properties and throwing for anything else.
 */
using System;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.Maui.CoreModule.Selectors;

public class SolbeLioCustomerSurveyQuestionSelector : DataTemplateSelector
{
    public DataTemplate MultiSelectTemplate { get; set; }

    public DataTemplate SingleSelectTemplate { get; set; }

    public DataTemplate RangeTemplate { get; set; }

    public DataTemplate FreeTextTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // Type patterns are tried in order, so a type matching several arms gets the first one;
        // null matches no type and reaches the throwing arm.
        return item switch
        {
            SolbeLioSurveyMultiSelectQuestion => MultiSelectTemplate,
            SolbeLioSurveyRangeQuestion => RangeTemplate,
            SolbeLioFreeTextSurveyQuestion => FreeTextTemplate,
            SolbeLioSurveySingleSelectQuestion => SingleSelectTemplate,
            _ => throw new ArgumentOutOfRangeException("item", "item is not supported.")
        };
    }
}
