/*
 * Keeps the status bar content colour in step with one tracked page at a time. TrackPage disposes
 * the previous page's subscription, subscribes to change notifications for the new page's
 * StatusBarContentColorStyle, and applies the current value at once, so the bar matches before any
 * change arrives. A null page is ignored and the earlier page stays tracked. Dispose ends the
 * current subscription.
 */
using System;
using System.Reactive.Linq;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using MITAREL.Core.Extensions;

namespace NORRATEC.Services
{
	public class StatusBarStyleManager : IStatusBarStyleManager, IDisposable
	{
		private readonly IStatusBarService _statusBarService;
		private IDisposable _foregroundPageObservable;
		private bool _isDisposed;

		public StatusBarStyleManager(IStatusBarService statusBarService)
		{
			_statusBarService = statusBarService;
		}

		public void TrackPage(IStatusBarStylePage statusBarStylePage)
		{
			if (statusBarStylePage is null)
				return;

			_foregroundPageObservable?.Dispose();
			// Each notification reads the property again rather than using the event payload, so
			// the latest value is applied.
			_foregroundPageObservable = statusBarStylePage.GetPropertyChangedObservable(nameof(statusBarStylePage.StatusBarContentColorStyle))
				.Select(_ => statusBarStylePage.StatusBarContentColorStyle)
				.Subscribe(OnPageStatusBarContentColorStyleChanged);

			OnPageStatusBarContentColorStyleChanged(statusBarStylePage.StatusBarContentColorStyle);
		}

		private void OnPageStatusBarContentColorStyleChanged(ColorStyle status)
		{
			_statusBarService.SetStatusBarContentColorStyle(status);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_isDisposed)
				return;

			if (disposing)
			{
				_foregroundPageObservable?.Dispose();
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
