/*
 * Displays the text of the range answer closest to the current selection and cross-fades to the
 * new text whenever that answer changes. The constructor builds one invisible label as the view's
 * content. The property-changed handler animates that label's opacity and swaps the text at the
 * midpoint of the fade.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models.Survey;
using Xamarin.Forms;
using Colors = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;
using Styles = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.OrderFeedback;

public class RangeQuestionClosestAnswerLabel : ContentView
{
    public static readonly BindableProperty ClosestSelectedAnswerProperty =
        BindablePropertyExtensions
            .CreateBindableProperty<RangeQuestionClosestAnswerLabel, SolbeLioSurveyQuestionAnswer>(
                nameof(ClosestSelectedAnswer), defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: static tuple => tuple.Item1.OnClosestSelectedAnswerChanged(tuple.Item3));

    private readonly Label _contentLabel;

    public SolbeLioSurveyQuestionAnswer ClosestSelectedAnswer
    {
        get => (SolbeLioSurveyQuestionAnswer) GetValue(ClosestSelectedAnswerProperty);
        set => SetValue(ClosestSelectedAnswerProperty, value);
    }

    public RangeQuestionClosestAnswerLabel()
    {
        // Starts fully transparent with placeholder text, so nothing shows until the first answer
        // arrives and fades in.
        var label = new Label()
        {
            Opacity = 0,
            Text = "Text",
            Style = Styles.SubHeading,
            TextColor = Colors.TextDark
        };

        _contentLabel = label;
        Content = label;
    }

    private void OnClosestSelectedAnswerChanged(SolbeLioSurveyQuestionAnswer closestSelectedAnswer)
    {
        // Skips the animation when the text already matches, so setting an answer with the same
        // text does not blink the label.
        if (_contentLabel.Text == closestSelectedAnswer.Answer)
        {
            return;
        }

        var animation = new Animation();
        // Fades out over the first half, starting from whatever opacity the label has now, and
        // sets the new text in the finished callback while the label is invisible.
        animation.Add(0.0, 0.5, new Animation(v => _contentLabel.Opacity = v,
            _contentLabel.Opacity, 0.0, null, () => _contentLabel.Text = closestSelectedAnswer.Answer));
        animation.Add(0.5, 1, new Animation(v => _contentLabel.Opacity = v, 0.0, 1.0));
        // Ticks every 16 ms over 250 ms, so the text swap happens near 125 ms and the fade-in ends
        // at 250 ms.
        animation.Commit(this, "RateTextAnimation", 16, 250);
    }
}
