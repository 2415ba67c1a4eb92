/*
 * Runs an order feedback survey in a popup and reports its answers for a transaction.
 * InitializeAsync keeps the survey it receives untouched and gives the view a clean copy to fill
 * in. The answer commands write into that copy. Submit sends the copy and then closes. Closing
 * without a submit sends empty answers for the untouched original instead. The _surveySent flag
 * links the two paths, so each popup sends exactly one of the two reports.
 */
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models.Survey;
using SolbeLio.CoreModule.Models.Survey.CommandModels;
using SolbeLio.CoreModule.NavigationModels;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace SolbeLio.CoreModule.ViewModels;

public class OrderFeedbackViewModel : NorratecPopupViewModelBase, IInitializeWith<OrderFeedbackNavigationModel>
{
    private readonly IAsyncHelper _asyncHelper;
    private readonly ISolbeLioSurveyService _solbeLioSurveyService;

    /// <summary>
    /// This is the survey exactly as it was passed in. It is used only for the empty-answers report
    /// when the user closes without submitting.
    /// </summary>
    private SolbeLioSurvey _originalSurvey;
    /// <summary>
    /// The transaction id is nullable and goes unchanged to both the submit call and the
    /// empty-answers call.
    /// </summary>
    private long? _transactionId;
    private bool _surveySent;

    private SolbeLioSurvey _survey;

    public SolbeLioSurvey Survey
    {
        get => _survey;
        private set => SetProperty(ref _survey, value);
    }

    public RelayCommand<SetAnswerCommandModel> SetAnswerCommand { get; }

    public RelayCommand<SetTextAnswerCommandModel> SetTextAnswerCommand { get; }

    public ICommand SubmitCommand { get; }

    public OrderFeedbackViewModel
    (
        IAppNavigationService navigationService,
        IPopupService popupService,
        IAsyncHelper asyncHelper,
        ISolbeLioSurveyService solbeLioSurveyService
    ) : base(navigationService, popupService)
    {
        _asyncHelper = asyncHelper;
        _solbeLioSurveyService = solbeLioSurveyService;

        SetAnswerCommand = new RelayCommand<SetAnswerCommandModel>(OnSetAnswerCommand);
        SetTextAnswerCommand = new RelayCommand<SetTextAnswerCommandModel>(OnSetTextAnswerCommand);
        // The submit predicate reads Survey, which is only assigned in InitializeAsync.
        SubmitCommand = new RelayCommand(OnSubmitCommand, () => Survey.IsCompleted);
    }

    protected override void OnClosePopupCommand()
    {
        if (!_surveySent)
        {
            // The empty report is fired without awaiting, so closing never waits on the service,
            // and any failure of the call does not reach this method.
            _asyncHelper.FireTaskAndForget(() => _solbeLioSurveyService.SendEmptySurveyAnswersAsync(_originalSurvey, _transactionId));
        }

        base.OnClosePopupCommand();
    }

    public async Task InitializeAsync(OrderFeedbackNavigationModel navigationData)
    {
        _originalSurvey = navigationData.Survey;
        // Answers are recorded on the copy, so the original stays free of selections for the
        // empty-answers report.
        Survey = _originalSurvey.CleanCopy();

        _transactionId = navigationData.TransactionId;

        await Task.CompletedTask;
    }

    private void OnSetAnswerCommand(SetAnswerCommandModel setAnswerCommandModel)
    {
        Survey.SelectAnswer(setAnswerCommandModel.Question, setAnswerCommandModel.Answer);
    }

    private void OnSetTextAnswerCommand(SetTextAnswerCommandModel setTextAnswerCommandModel)
    {
        Survey.SelectAnswer(setTextAnswerCommandModel.Question, setTextAnswerCommandModel.Text);
    }

    private void OnSubmitCommand()
    {
        _asyncHelper.FireTaskAndForget(() => _solbeLioSurveyService.SendSurveyAnswersAsync(Survey, _transactionId));

        // The flag must be set before the call below, because OnClosePopupCommand checks it.
        // Without it, a submit would also send the empty report.
        _surveySent = true;

        OnClosePopupCommand();
    }
}
