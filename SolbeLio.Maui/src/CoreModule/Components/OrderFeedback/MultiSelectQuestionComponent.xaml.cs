using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.Survey.CommandModels;
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.Maui.CoreModule.Components.OrderFeedback;

/// <summary>
/// A component of a <see cref="SolbeLioSurveyMultiSelectQuestion"/> (<br />
/// via attachment to <see cref="Question"/>).
/// </summary>
/// <remarks>
/// The user has the ability to select and unselect
/// each answer, allowing for any amount of answers
/// to be selected.
/// </remarks>
public partial class MultiSelectQuestionComponent : ContentView
{
    /// <summary>
    /// Registered through a helper so the XAML bindings, which reference this view by name, can
    /// pick up the question; the heading and the answer pills both read from it.
    /// </summary>
    public static readonly BindableProperty QuestionProperty =
        BindablePropertyExtensions.CreateBindableProperty<
            MultiSelectQuestionComponent,
            SolbeLioSurveyMultiSelectQuestion>(
            nameof(Question));


    /// <summary>
    /// The question to render and handle input of.
    /// </summary>
    public SolbeLioSurveyMultiSelectQuestion Question
    {
        get => (SolbeLioSurveyMultiSelectQuestion)GetValue(QuestionProperty);
        set => SetValue(QuestionProperty, value);
    }


    /// <summary>
    /// Every answer pill binds to this command, and its parameter pairs the tapped answer with
    /// Question, so one command serves all answers.
    /// </summary>
    public static readonly BindableProperty SetAnswerCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<
            MultiSelectQuestionComponent,
            RelayCommand<SetAnswerCommandModel?>>(
            nameof(SetAnswerCommand));


    /// <summary>
    /// The command to set the selected answer.
    /// </summary>
    public RelayCommand<SetAnswerCommandModel?> SetAnswerCommand
    {
        // Holds null until a command is bound, so pill taps then pass nowhere.
        get => (RelayCommand<SetAnswerCommandModel?>)GetValue(SetAnswerCommandProperty);
        set => SetValue(SetAnswerCommandProperty, value);
    }


    #region Initialization
    /// <summary>
    ///     Initialize
    /// </summary>
    public MultiSelectQuestionComponent()
    {
        InitializeComponent();
    }
    #endregion
}
