/*
 * Shows the text of the answer closest to a range selection and crossfades it when that answer
 * changes. The label starts invisible with placeholder text, so nothing shows until a first
 * non-null answer arrives.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.Survey;
using SolbeLio.Maui.CoreModule.Toolbox;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;

namespace SolbeLio.Maui.CoreModule.Components.OrderFeedback;

public class RangeQuestionClosestAnswerLabel : ContentView
{
    public static readonly BindableProperty ClosestSelectedAnswerProperty =
        BindablePropertyExtensions.CreateBindableProperty<RangeQuestionClosestAnswerLabel, SolbeLioSurveyQuestionAnswer>(
                nameof(ClosestSelectedAnswer), null, BindingMode.OneWay, null, (tuple) => tuple.Item1.OnClosestSelectedAnswerChanged(tuple.Item3));

    public SolbeLioSurveyQuestionAnswer ClosestSelectedAnswer
    {
        get => (SolbeLioSurveyQuestionAnswer)GetValue(ClosestSelectedAnswerProperty);
        set => SetValue(ClosestSelectedAnswerProperty, value);
    }

    private readonly Label _contentLabel;

    public RangeQuestionClosestAnswerLabel()
    {
        _contentLabel = new Label
        {
            Opacity = 0,
            Text = "Text",
            Style = Styles.SubHeading,
            TextColor = Colors.TextDark
        };

        Content = _contentLabel;
    }

    private void OnClosestSelectedAnswerChanged(SolbeLioSurveyQuestionAnswer closestSelectedAnswer)
    {
        // Null answers and answers whose text is already shown are skipped, so moving within one
        // answer causes no flicker.
        if (closestSelectedAnswer == null || _contentLabel.Text == closestSelectedAnswer.Answer)
        {
            return;
        }

        var floatAnimation = new Animation();

        // The fade-out starts from the current opacity, and the text is swapped only once the
        // label is fully transparent.
        floatAnimation.Add(0, 0.5, new Animation(v => _contentLabel.Opacity = v, _contentLabel.Opacity, 0, null, () => 
            _contentLabel.Text = closestSelectedAnswer.Answer
        ));

        floatAnimation.Add(0.5, 1, new Animation(v => _contentLabel.Opacity = v, 0, 1));

        // The 250 ms total gives about 125 ms to each half.
        floatAnimation.Commit(owner: this, name: "RateTextAnimation", length: 250);
    }
}
