/*
 * Once Run is called, watches the loyalty-app stream and drives the subclass's force-update step
 * when the installed app is below the required minimum version and the store offers a newer build.
 * Each non-null LoyaltyAppModel goes to OnLoyaltyAppChangedAsync through SubscribeTask, which
 * supplies the cancellation token used by the store lookup and the update loop. The minimum
 * version is taken from the model field for the current RuntimePlatform, and the store is queried
 * with the subclass's StoreCountryIso2Code. Every failure inside the handler is logged rather than
 * thrown. Disposing the worker disposes the subscription held in the CompositeDisposable.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Services.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Services.Abstractions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using Version = System.Version;

namespace NORRATEC.Services.BackgroundWorkers
{
	public abstract class ForceUpdateBackgroundWorkerBase : BackgroundWorkerBase, IDisposable
	{
		private readonly CompositeDisposable _disposable;
		private readonly LoyaltyAppSubject _loyaltyAppSubject;
		private readonly IMitarelLogger _logger;
		private readonly IPlatformStoreService _platformStoreService;
		private readonly IPlatformService _platformService;
		private bool _isDisposed;

		protected abstract string StoreCountryIso2Code { get; }

		protected ForceUpdateBackgroundWorkerBase(
			LoyaltyAppSubject loyaltyAppSubject,
			IMitarelLogger logger,
			IPlatformStoreService platformStoreService,
			IPlatformService platformService)
		{
			_loyaltyAppSubject = loyaltyAppSubject;
			_logger = logger;
			_platformStoreService = platformStoreService;
			_platformService = platformService;
			_disposable = new CompositeDisposable();
		}

		protected override void OnRun()
		{
			// The subscription is kept in _disposable so Dispose can end it; null models never
			// reach the handler.
			_disposable.Add(_loyaltyAppSubject.Where(loyaltyApp => loyaltyApp != null)
				.SubscribeTask(OnLoyaltyAppChangedAsync));
		}

		private async Task OnLoyaltyAppChangedAsync(ApiService.DTO.LoyaltyApp.LoyaltyAppModel loyaltyApp, CancellationToken cancellationToken)
		{
			try
			{
				var minimumVersion = _platformService.RuntimePlatform switch
				{
					RuntimePlatformType.iOS => loyaltyApp.MinimumiOSVersion,
					RuntimePlatformType.Android => loyaltyApp.MinimumDroidVersion,
					_ => throw new PlatformNotSupportedException($"{_platformService.RuntimePlatform} is not supported.")
				};

				// A missing or empty minimum for this platform means no update is ever forced.
				if (string.IsNullOrEmpty(minimumVersion))
					return;

				// Version parsing is component-wise, so "2.10" is above "2.9", and "1.2" counts as
				// lower than "1.2.0" because its missing build part is -1. A malformed string
				// throws and ends up in the catch below.
				var minAppVersion = new Version(minimumVersion);
				var currentVersion = new Version(_platformService.CurrentVersion);

				if (currentVersion >= minAppVersion)
					return;

				// The store is queried only when the app is already below the minimum.
				var latestPlayStoreVersion = await _platformStoreService.GetLatestStoreVersionAsync(StoreCountryIso2Code, cancellationToken);

				if (latestPlayStoreVersion is null || cancellationToken.IsCancellationRequested)
					return;

				// Example: minimum 3.0, current 2.5 and store 2.5 returns here, so no update is
				// forced when the store has nothing newer to install.
				if (latestPlayStoreVersion <= currentVersion)
					return;

				// Only an exception or cancellation ends this loop. OnForceUpdateAsync runs again each time it
				// completes.
				while (!cancellationToken.IsCancellationRequested)
					await OnForceUpdateAsync();
			}
			catch (Exception e)
			{
				// Covers the PlatformNotSupportedException from the switch, version parse errors
				// and store lookup failures. The handler itself never throws.
				_logger.Error(e);
			}
		}

		protected abstract Task OnForceUpdateAsync();

		/// <summary>
		/// Repeat calls do nothing. Only the managed subscription is released, and only when
		/// disposing is true.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_isDisposed)
				return;

			if (disposing)
			{
				_disposable.Dispose();
			}

			_isDisposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
