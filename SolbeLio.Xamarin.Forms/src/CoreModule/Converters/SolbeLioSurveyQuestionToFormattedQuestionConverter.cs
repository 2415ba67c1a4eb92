/*
 * Turns a bound survey question into its display text. An optional question shows as plain text; a
 * required one is inserted into a localized format string.
 */
using System;
using System.Globalization;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Resources;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    public class SolbeLioSurveyQuestionToFormattedQuestionConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not survey questions, null included, pass through unchanged.
            if (value is not ISolbeLioSurveyQuestion solbeLioSurveyQuestion)
            {
                return value;
            }

            if (!solbeLioSurveyQuestion.IsRequired)
            {
                return solbeLioSurveyQuestion.Question;
            }

            // The question text is passed as argument {0} of the resource format, so the format
            // decides where the text appears.
            return string.Format(TextResources.OrderFeedbackRequiredAnswerStringFormat, solbeLioSurveyQuestion.Question);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException($"One way converter");
    }
}
