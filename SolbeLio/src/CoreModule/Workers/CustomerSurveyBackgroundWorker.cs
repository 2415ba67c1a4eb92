using System.Reactive.Disposables;
using System.Reactive.Linq;
using ApiService.DTO.Enums;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Services.Abstractions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.Survey;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.ViewModels;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace SolbeLio.CoreModule.Workers;

/// <summary>
/// Customer Survey Background Worker.
/// This class is responsible for showing the Order Feedback popup to the user if the customer satisfies the survey rules.
/// </summary>
public sealed class CustomerSurveyBackgroundWorker : BackgroundWorkerBase, IDisposable
{
	#region Dependencies

	private readonly CompositeDisposable _disposable;
	private readonly IPopupService _popupService;
	private readonly IMitarelLogger _logger;
	private readonly IConnectivityChangedSubject _connectivityChangedSubject;
	private readonly ISolbeLioSurveyService _solbeLioSurveyService;
	private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;
	private readonly CurrentlyPlacedOrderSubject _currentlyPlacedOrderSubject;
	private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
	private readonly LatestOrderSubject _latestOrderSubject;

	#endregion

	#region Properties

	private bool _isDisposed;
	private long? _lastOrderTransactionId;

	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new instance of the <see cref="CustomerSurveyBackgroundWorker"/>
	/// </summary>
	public CustomerSurveyBackgroundWorker(IPopupService popupService,
		IMitarelLogger logger,
		IConnectivityChangedSubject connectivityChangedSubject,
		ISolbeLioSurveyService solbeLioSurveyService,
		ISolbeLioAppSettingsService solbeLioAppSettingsService,
		CurrentlyPlacedOrderSubject currentlyPlacedOrderSubject,
		ISolbeLioInstanceSettings solbeLioInstanceSettings,
		LatestOrderSubject latestOrderSubject)
	{
		_popupService = popupService;
		_logger = logger;
		_connectivityChangedSubject = connectivityChangedSubject;
		_solbeLioSurveyService = solbeLioSurveyService;
		_solbeLioAppSettingsService = solbeLioAppSettingsService;
		_currentlyPlacedOrderSubject = currentlyPlacedOrderSubject;
		_solbeLioInstanceSettings = solbeLioInstanceSettings;
		_latestOrderSubject = latestOrderSubject;
		_disposable = new CompositeDisposable();
	}

	#endregion

	#region Methods

	/// <summary>
	/// Runs the Customer Survey Background Worker.
	/// </summary>
	protected override void OnRun()
	{
		// FirstAsync completes after the first Internet emission, so the AppOpened survey is tried
		// at most once per run.
		_connectivityChangedSubject.FirstAsync(networkAccess => networkAccess == MitarelNetworkAccess.Internet)
			.SubscribeTask((_, _) => TryShowCustomerSurveyAsync(CustomerSurveyTriggerEvent.AppOpened))
			.DisposeWith(_disposable);

		_latestOrderSubject
			.Where(latestOrder => latestOrder is not null)
			.SubscribeTask(OnLatestOrderChangedAsync)
			.DisposeWith(_disposable);

		_currentlyPlacedOrderSubject
			.SkipInitialValueIfBehaviorSubject() // Skip initial emission (emits the last placed order on subscribe)
			.Where(currentlyPlacedOrder => currentlyPlacedOrder?.TransactionStatus == TransactionStatus.Success)
			.SubscribeTask((currentlyPlacedOrder, _) => TryShowCustomerSurveyAsync(
				CustomerSurveyTriggerEvent.OrderPlaced,
				currentlyPlacedOrder.OnlineOrder.Id))
			.DisposeWith(_disposable);
	}

	#endregion

	#region Private methods

	/// <summary>
	/// Handles the OrderFinalized trigger from the latest-order stream.
	/// </summary>
	private async Task OnLatestOrderChangedAsync(PastOrderModel latestOrder, CancellationToken cancellationToken)
	{
		var loyaltyAppModel = await _solbeLioAppSettingsService.GetAppSettingsAsync(cancellationToken);

		// If the app settings are null the IDs never match, so no survey is shown.
		if (latestOrder.OnlineOrder.LoyaltyAppId == loyaltyAppModel?.LoyaltyAppId // If the order is from a different Loyalty App, then we should not show the customer survey.
			&& (_lastOrderTransactionId is null || _lastOrderTransactionId < latestOrder.OnlineOrder.TransactionId)) // If the transaction Id is the same as the last one, then we should not show the customer survey.
		{
			// Recorded before the survey attempt, so a failed or skipped survey is not retried for
			// this transaction.
			_lastOrderTransactionId = latestOrder.OnlineOrder.TransactionId;

			await TryShowCustomerSurveyAsync(CustomerSurveyTriggerEvent.OrderFinalized, _lastOrderTransactionId);
		}
	}

	/// <summary>
	/// Tries to show the customer survey popup if the customer satisfies the survey rules.
	/// </summary>
	/// <param name="trigger">Which trigger should be triggered.</param>
	/// <param name="transactionId"></param>
	private async Task TryShowCustomerSurveyAsync(CustomerSurveyTriggerEvent trigger, long? transactionId = default)
	{
		// Exceptions are logged and swallowed so a survey failure never breaks the subscriptions
		// that call this.
		try
		{
			var survey = await InternalGetCustomerSurveyByTriggerTypeAsync(trigger);

			// No survey configured for this trigger, or its count threshold not yet reached, means
			// nothing is shown.
			if (survey is null || !CanShowSurvey(survey, trigger))
			{
				return;
			}

			// Introduce a delay for the customer feedback popup to let the user process the order history
			await AsyncStatics.DelayAsync(_solbeLioInstanceSettings.DelayToShowOrderFeedback);

			// If we have a transaction Id, then we could navigate to the feedback popup as it is triggered by a past order
			await _popupService.ShowPopupAsync<OrderFeedbackViewModel, OrderFeedbackNavigationModel>(
				new OrderFeedbackNavigationModel(survey, transactionId));
		}
		catch (Exception ex)
		{
			_logger.Error(ex);
		}
	}

	/// <summary>
	/// Gets the customer survey by the current navigation event.
	/// </summary>
	/// <param name="trigger"></param>
	/// <returns><see cref="SolbeLioSurvey"/>.</returns>
	private async Task<SolbeLioSurvey?> InternalGetCustomerSurveyByTriggerTypeAsync(CustomerSurveyTriggerEvent trigger)
	{
		var customerSurveys = await _solbeLioSurveyService.GetCustomerSurveysAsync(CancellationToken.None);

		// Only the first survey with a rule for this trigger is used; other matching surveys are
		// ignored.
		var customerSurvey = customerSurveys.FirstOrDefault(customerSurvey =>
			customerSurvey.TriggerRules.Any(triggerRule => triggerRule.TriggerEvent == trigger));

		return customerSurvey;
	}

	/// <summary>
	/// Checks if the survey can be shown.
	/// </summary>
	/// <param name="survey">Retrieved trigger survey.</param>
	/// <param name="trigger">Current navigation event.</param>
	/// <returns>If the Feedback popup can be shown.</returns>
	private static bool CanShowSurvey(SolbeLioSurvey survey, CustomerSurveyTriggerEvent trigger)
	{
		var triggerRule = survey.TriggerRules.FirstOrDefault(triggerRule => triggerRule.TriggerEvent == trigger);

		// Shows once the current count reaches the threshold, e.g. a TriggerAfterCount of 3 is
		// satisfied at count 3.
		return
			triggerRule is not null &&
			triggerRule.TriggerCurrentCount >= triggerRule.TriggerAfterCount;
	}
	#endregion

	#region Dispose

	/// <summary>
	/// Disposes the object
	/// </summary>
	/// <param name="disposing"></param>
	private void Dispose(bool disposing)
	{
		if (_isDisposed)
		{
			return;
		}

		if (disposing)
			_disposable.Dispose();

		_isDisposed = true;
	}

	/// <summary>
	/// Disposes the object
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
	}

	#endregion
}
