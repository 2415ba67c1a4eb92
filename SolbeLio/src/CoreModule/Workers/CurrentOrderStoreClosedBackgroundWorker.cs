using System.Reactive.Disposables;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Services.Abstractions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Workers;

/// <summary>
/// Store Closed Background Worker which shows all necessary popups to inform the user when the Store closes
/// When Store ClosesCommand, The current order is cleared and if allowable, the store closed popup may be displayed
/// </summary>
public sealed class CurrentOrderStoreClosedBackgroundWorker : BackgroundWorkerBase, IDisposable
{
	#region Dependencies

	private readonly CompositeDisposable disposable;
	private readonly Timer locationClosedTimer;
	private readonly IMitarelLogger logger;
	private readonly SolbeLioCurrentOrder solbeLioCurrentOrder;
	private readonly IGenericPopupService genericPopupService;
	private readonly IPopupService popupService;
	private readonly IAppNavigationService navigationService;
	private readonly IFutureOrderingConfiguration futureOrderingConfiguration;
	private readonly IOrderConfigHelper orderConfigHelper;

	#endregion

	#region Properties

	private bool isDisposed;

	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new instance of the <see cref="CurrentOrderStoreClosedBackgroundWorker"/>
	/// </summary>
	/// <param name="logger"></param>
	/// <param name="asyncHelper"></param>
	/// <param name="solbeLioCurrentOrder"></param>
	/// <param name="genericPopupService"></param>
	/// <param name="popupService"></param>
	/// <param name="navigationService"></param>
	/// <param name="futureOrderingConfiguration"></param>
	/// <param name="orderConfigHelper"></param>
	public CurrentOrderStoreClosedBackgroundWorker(IMitarelLogger logger,
		IAsyncHelper asyncHelper,
		SolbeLioCurrentOrder solbeLioCurrentOrder,
		IGenericPopupService genericPopupService,
		IPopupService popupService,
		IAppNavigationService navigationService,
		IFutureOrderingConfiguration futureOrderingConfiguration,
		IOrderConfigHelper orderConfigHelper)
	{
		this.logger = logger;
		this.solbeLioCurrentOrder = solbeLioCurrentOrder;
		this.genericPopupService = genericPopupService;
		this.popupService = popupService;
		this.navigationService = navigationService;
		this.futureOrderingConfiguration = futureOrderingConfiguration;
		this.orderConfigHelper = orderConfigHelper;
		disposable = new CompositeDisposable();

		// Created disarmed (infinite due time and period); OnStartOrderChanged arms it. The
		// callback runs on a thread-pool thread, so the async handler is fired and forgotten
		// rather than awaited.
		locationClosedTimer = new Timer(_ => asyncHelper.FireTaskAndForget(OnStoreClosedAsync), null, Timeout.Infinite, Timeout.Infinite);
		disposable.Add(locationClosedTimer);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Runs the service
	/// </summary>
	protected override void OnRun()
	{
		//Items to watch that cause an Update
		//IsSet
		//StartOrderObservable (location)

		solbeLioCurrentOrder.StartOrderObservable
			.Subscribe(OnStartOrderChanged)
			.DisposeWith(disposable);
	}

	#endregion

	#region Event handler Methods

	/// <summary>
	/// Checks to see if the order has been set, and if so, sets a timer to go off when the store will close
	/// </summary>
	/// <param name="startOrderModel"></param>
	private void OnStartOrderChanged(OrderStartedModel startOrderModel)
	{
		try
		{
			if (solbeLioCurrentOrder.IsSet)
			{
				var timeToLocationClosingSoon = GetTimeToLocationClosingSoon(startOrderModel.Location);

				if (timeToLocationClosingSoon is not null)
				{
					// A period of -1 ms makes this a one-shot timer, so the closed flow runs once
					// per armed order.
					locationClosedTimer.Change(timeToLocationClosingSoon.Value, TimeSpan.FromMilliseconds(-1));
					// Falling through would disarm the timer that was just set.
					return; // Return to avoid setting the timeout to null again
				}
			}

			// Set the change of the timer to infinite to ensure it never triggers
			locationClosedTimer.Change(Timeout.Infinite, Timeout.Infinite);
		}
		catch (Exception e)
		{
			logger.Error(e);
		}
	}

	/// <summary>
	/// Restarts the Ordering Flow for the Store if the user is placing an Order, and lets the user know the store has ClosesCommand
	/// </summary>
	/// <returns></returns>
	private async Task OnStoreClosedAsync()
	{
		try
		{
			await popupService.CloseAllPopupsAsync();

			// Captured before Clear so the retry loop can still check the store's status after the
			// order is reset.
			var currentLocation = solbeLioCurrentOrder.Location;

			// Clears the current basket, send to Menu and restarts its order
			solbeLioCurrentOrder.Clear();

			GenericPopupResult genericPopupResult;

			// Decline means Retry: the popup is shown again until the user picks Go Home or the
			// captured location reports Open again.
			do
			{
				genericPopupResult = await genericPopupService.ShowGenericPopupAsync(GenericPopupType.StoreClosed); // User options: Retry, Go Home
			} while (genericPopupResult == GenericPopupResult.Decline &&
					 currentLocation.GetLocationStatus() != LocationStatus.Open);

			// Goes to the Menu with a new order
			if (genericPopupResult == GenericPopupResult.Accept && await orderConfigHelper.StartOrderAsync())
				await navigationService.NavigateToAsync<OrderViewModel>();
		}
		catch (Exception e)
		{
			logger.Error(e);
		}
	}

	/// <summary>
	/// Finds which amount of time it takes a location to close soon.
	/// </summary>
	/// <param name="location">Location which is used to calculate the closing time soon.</param>
	/// <returns><see cref="TimeSpan"/> which indicates the amount of time is need to reach the soon closing time. Returns null if unable to find the closing time soon.</returns>
	private TimeSpan? GetTimeToLocationClosingSoon(ILocationModel location)
	{
		// Set the time of the soon closing time of the store
		if (location.OpeningHours is null)
			return null;

		var locationClosingDateTime = location.OpeningHours.ClosingTime;

		// If the store was already closed, then return null
		if (locationClosingDateTime <= DateTime.Now.Add(-this.futureOrderingConfiguration.EndBuffer))
			return null;

		// Full date and time are compared, and a time already inside the buffer fires at once. Example: closing 22:00, now
		// 21:30, buffer 10 min gives 20 min until the popup.
		var timeToClosingSoon = locationClosingDateTime - DateTime.Now - this.futureOrderingConfiguration.EndBuffer;
		return timeToClosingSoon < TimeSpan.Zero ? TimeSpan.Zero : timeToClosingSoon;
	}
	#endregion

	#region Dispose

	/// <summary>
	/// Disposes the object
	/// </summary>
	/// <param name="disposing"></param>
	private void Dispose(bool disposing)
	{
		// Repeated Dispose calls are no-ops, so the timer and subscriptions are disposed only
		// once.
		if (isDisposed)
		{
			return;
		}

		if (disposing)
			disposable.Dispose();

		isDisposed = true;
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
