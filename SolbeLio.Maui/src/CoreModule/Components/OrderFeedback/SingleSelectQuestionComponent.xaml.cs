namespace SolbeLio.Maui.CoreModule.Components.OrderFeedback;

using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.Survey.CommandModels;
using SolbeLio.CoreModule.Models.Survey.Questions;

/// <summary>
/// Visual component used to represent <see cref="SolbeLioSurveySingleSelectQuestion"/> instance
/// </summary>
public partial class SingleSelectQuestionComponent : ContentView
{
    /// <summary>
    /// Backing field for <see cref="Question"/> bindable property
    /// </summary>
    public static readonly BindableProperty QuestionProperty = BindablePropertyExtensions.CreateBindableProperty<SingleSelectQuestionComponent, SolbeLioSurveySingleSelectQuestion>(nameof(Question));

    /// <summary>
    /// Backing field for <see cref="SetAnswerCommand"/> bindable property
    /// </summary>
    public static readonly BindableProperty SetAnswerCommandProperty = BindablePropertyExtensions.CreateBindableProperty<SingleSelectQuestionComponent, RelayCommand<SetAnswerCommandModel>>(nameof(SetAnswerCommand));

    /// <summary>
    /// Initializes new instance of <see cref="SingleSelectQuestionComponent"/>
    /// </summary>
    public SingleSelectQuestionComponent()
    {
        // Builds the XAML tree, where every binding reads Question and SetAnswerCommand from this
        // host through x:Reference rather than from BindingContext, so the surrounding page's
        // BindingContext never feeds these values.
        this.InitializeComponent();
    }

    /// <summary>
    /// <see cref="SolbeLioSurveySingleSelectQuestion"/> that is visually represented by this component
    /// </summary>
    public SolbeLioSurveySingleSelectQuestion Question
    {
        // A direct cast, so any other type set on QuestionProperty throws here. Null passes
        // through and leaves the heading and answer list without data.
        get => (SolbeLioSurveySingleSelectQuestion)GetValue(QuestionProperty);
        set => SetValue(QuestionProperty, value);
    }

    /// <summary>
    /// Command used to register try setting answer for <see cref="Question"/>
    /// </summary>
    public RelayCommand<SetAnswerCommandModel> SetAnswerCommand
    {
        // Each pill receives this command with a model pairing the tapped answer with Question.
        get => (RelayCommand<SetAnswerCommandModel>)GetValue(SetAnswerCommandProperty);
        set => SetValue(SetAnswerCommandProperty, value);
    }
}
