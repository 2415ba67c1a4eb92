/*
 * Shows one rating star for a survey answer and draws it filled or empty by how it ranks against
 * the answer currently selected. Answer holds the answer this star stands for, and SelectedAnswer
 * holds the one chosen; both, with Command and CommandParameter, are two-way bindable properties.
 * Only a change to SelectedAnswer redraws the image, and because the redraw reads
 * Answer.DisplayIndex, Answer must already be set when a selection arrives.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models.Survey;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.OrderFeedback;

public partial class OrderFeedbackStarComponent : ContentView
{
    public static readonly BindableProperty AnswerProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderFeedbackStarComponent, SolbeLioSurveyQuestionAnswer>(
            nameof(Answer),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Changing the selection runs OnSelectedAnswerChanged on the owning star, so each star bound
    /// to the same SelectedAnswer refreshes its own image.
    /// </summary>
    public static readonly BindableProperty SelectedAnswerProperty = BindablePropertyExtensions
        .CreateBindableProperty<OrderFeedbackStarComponent, SolbeLioSurveyQuestionAnswer>(
            nameof(SelectedAnswer), defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay, propertyChanged: static tuple =>
                tuple.Item1.OnSelectedAnswerChanged(tuple.Item3));

    public static readonly BindableProperty CommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderFeedbackStarComponent, System.Windows.Input.ICommand>(
            nameof(Command),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty CommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<OrderFeedbackStarComponent, object>(
            nameof(CommandParameter),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

    public SolbeLioSurveyQuestionAnswer Answer
    {
        get => (SolbeLioSurveyQuestionAnswer) GetValue(AnswerProperty);
        set => SetValue(AnswerProperty, value);
    }

    public SolbeLioSurveyQuestionAnswer SelectedAnswer
    {
        get => (SolbeLioSurveyQuestionAnswer) GetValue(SelectedAnswerProperty);
        set => SetValue(SelectedAnswerProperty, value);
    }

    public System.Windows.Input.ICommand Command
    {
        get => (System.Windows.Input.ICommand) GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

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
    /// Fills the star when the selection's DisplayIndex is at or above this star's, so stars light
    /// up cumulatively: with a selected index of 3, stars with indexes 1 to 3 are filled and the
    /// star with index 4 stays empty. A null selection makes the lifted comparison false, which
    /// leaves the star empty.
    /// </summary>
    private void OnSelectedAnswerChanged(SolbeLioSurveyQuestionAnswer selectedAnswer) =>
        RateImage.Source = selectedAnswer?.DisplayIndex >= Answer.DisplayIndex
            ? SolbeLio.CoreModule.Toolbox.SvgPaths.FilledOrderFeedbackRateIcon
            : SolbeLio.CoreModule.Toolbox.SvgPaths.EmptyOrderFeedbackRateIcon;
}
