/*
 * A reusable MAUI view for one range survey question: it holds the question and the answer command
 * as bindable properties that a containing page can set or bind, and leaves the layout to its
 * markup.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.Survey.CommandModels;
using SolbeLio.CoreModule.Models.Survey.Questions;

namespace SolbeLio.Maui.CoreModule.Components.OrderFeedback;

public partial class RangeQuestionComponent : ContentView
{
    /// <summary>
    /// OneWay mode lets a source value flow into this view without the view writing its own changes
    /// back.
    /// </summary>
    public static readonly BindableProperty QuestionProperty = BindablePropertyExtensions.CreateBindableProperty<RangeQuestionComponent, SolbeLioSurveyRangeQuestion>(nameof(Question), null, BindingMode.OneWay, null, null, null, null, null);

    public SolbeLioSurveyRangeQuestion Question
    {
        get => (SolbeLioSurveyRangeQuestion)GetValue(QuestionProperty);
        set => SetValue(QuestionProperty, value);
    }

    public static readonly BindableProperty SetAnswerCommandProperty = BindablePropertyExtensions.CreateBindableProperty<RangeQuestionComponent, RelayCommand<SetAnswerCommandModel>>(nameof(SetAnswerCommand), null, BindingMode.OneWay, null, null, null, null, null);

    public RelayCommand<SetAnswerCommandModel> SetAnswerCommand
    {
        get => (RelayCommand<SetAnswerCommandModel>)GetValue(SetAnswerCommandProperty);
        set => SetValue(SetAnswerCommandProperty, value);
    }

    public RangeQuestionComponent()
    {
        // Builds the markup-defined visual tree, which must exist before any named element is
        // used.
        InitializeComponent();
    }
}
