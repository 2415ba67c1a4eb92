/*
 * Shows one free-text survey question and reports each edit of its answer entry to a command
 * supplied from outside. The question and the command both arrive through one-way bindable
 * properties. On every text change, the current question is paired with the new text and the pair
 * is passed to that command.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.Survey.CommandModels;
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.Maui.CoreModule.Components.OrderFeedback;

public partial class FreeTextQuestionComponent : ContentView
{
    public static readonly BindableProperty QuestionProperty =
        BindablePropertyExtensions.CreateBindableProperty<FreeTextQuestionComponent, SolbeLioFreeTextSurveyQuestion>(
            nameof(Question),
            null,
            BindingMode.OneWay);

    public SolbeLioFreeTextSurveyQuestion Question
    {
        get => (SolbeLioFreeTextSurveyQuestion)GetValue(QuestionProperty);
        set => SetValue(QuestionProperty, value);
    }

    public static readonly BindableProperty SetTextAnswerCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<FreeTextQuestionComponent,
            RelayCommand<SetTextAnswerCommandModel>>(nameof(SetTextAnswerCommand), null, BindingMode.OneWay);

    public RelayCommand<SetTextAnswerCommandModel> SetTextAnswerCommand
    {
        get => (RelayCommand<SetTextAnswerCommandModel>)GetValue(SetTextAnswerCommandProperty);
        set => SetValue(SetTextAnswerCommandProperty, value);
    }


    public FreeTextQuestionComponent()
    {
        InitializeComponent();

        // This must come after InitializeComponent, because AnswerEntry exists only once the XAML
        // is loaded.
        AnswerEntry.TextChangedCommand = new RelayCommand<string>(OnTextChangedCommand);
    }

    private void OnTextChangedCommand(string? newValue)
    {
        // Question is read when each change happens, so it can still be null if nothing has been
        // bound yet.
        var commandModel = new SetTextAnswerCommandModel(Question, newValue);
        // A missing command, or CanExecute returning false, drops the change silently, so text
        // typed before the command is bound is never reported.
        if (SetTextAnswerCommand?.CanExecute(commandModel) ?? false)
        {
            SetTextAnswerCommand.Execute(commandModel);
        }
    }
}
