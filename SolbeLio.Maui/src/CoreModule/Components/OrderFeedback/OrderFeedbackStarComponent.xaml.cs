/*
 * Draws one rating star for a survey answer as a filled or empty icon. Each star holds its own
 * Answer. When the bound SelectedAnswer changes, the star compares display indexes, so stars that
 * share one SelectedAnswer fill up to and including the chosen one.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.Survey;
using SolbeLio.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.OrderFeedback;

public partial class OrderFeedbackStarComponent
{
    public static readonly BindableProperty AnswerProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderFeedbackStarComponent, SolbeLioSurveyQuestionAnswer>(
                nameof(Answer), null, BindingMode.OneWay);

    public SolbeLioSurveyQuestionAnswer Answer
    {
        get => (SolbeLioSurveyQuestionAnswer)GetValue(AnswerProperty);
        set => SetValue(AnswerProperty, value);
    }

    /// <summary>
    /// The change callback gets a tuple whose first item is this component and whose third item is
    /// passed on as the newly selected answer.
    /// </summary>
    public static readonly BindableProperty SelectedAnswerProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderFeedbackStarComponent, SolbeLioSurveyQuestionAnswer>(
                nameof(SelectedAnswer), null, BindingMode.OneWay, null, (tuple) => tuple.Item1.OnSelectedAnswerChanged(tuple.Item3));

    public SolbeLioSurveyQuestionAnswer SelectedAnswer
    {
        get => (SolbeLioSurveyQuestionAnswer)GetValue(SelectedAnswerProperty);
        set => SetValue(SelectedAnswerProperty, value);
    }

    public static readonly BindableProperty CommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderFeedbackStarComponent, ICommand>(
                nameof(Command), null, BindingMode.OneWay);

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public static readonly BindableProperty CommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderFeedbackStarComponent, object>(
                nameof(CommandParameter), null, BindingMode.OneWay);

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public OrderFeedbackStarComponent()
    {
        InitializeComponent();
    }

    /// <summary>
    /// A star is filled when the selected answer's DisplayIndex is at least its own: with selection
    /// index 3, stars 1 to 3 fill and star 4 stays empty. A null selection makes the lifted
    /// comparison false, so the star shows empty.
    /// </summary>
    private void OnSelectedAnswerChanged(SolbeLioSurveyQuestionAnswer selectedAnswer)
    {
        RateImage.Source = selectedAnswer?.DisplayIndex >= Answer.DisplayIndex
            ? SvgPaths.FilledOrderFeedbackRateIcon
            : SvgPaths.EmptyOrderFeedbackRateIcon;
    }
}
