/*
 * Common view model base holding the navigation and popup services, one cancellation source per
 * instance, and two observables. Calling OnNavigatedAsync or OnBackNavigatedAsync pushes true onto
 * those observables.
 */
using NORRATEC.Mvvm.Interfaces;
using System;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Mvvm.BaseObjects
{
	public abstract class ViewModelCommonBase : NotifyPropertyChanged
	{
		protected readonly IAppNavigationService _navigationService;
		protected readonly IPopupService _popupService;
		protected readonly CancellationTokenSource _cancellationTokenSource;

		private readonly MitarelSubject<bool> _onNavigatedSubject;
		private readonly MitarelSubject<bool> _onBackNavigatedSubject;

		/// <summary>
		/// Derived classes subscribe here to react to navigation without overriding
		/// OnNavigatedAsync.
		/// </summary>
		protected IObservable<bool> OnNavigated => _onNavigatedSubject;
		protected IObservable<bool> OnBackNavigated => _onBackNavigatedSubject;

		protected CancellationToken _cancellationToken => _cancellationTokenSource.Token;

		protected ViewModelCommonBase(IAppNavigationService navigationService, IPopupService popupService)
		{
			_navigationService = navigationService;
			_popupService = popupService;

			// Every instance gets its own source, so Cancel affects only this view model's token.
			_cancellationTokenSource = new();

			_onNavigatedSubject = new((ISubject<bool>)null);
			_onBackNavigatedSubject = new((ISubject<bool>)null);
		}

		public virtual Task OnNavigatedAsync()
		{
			// Overrides must call the base method, or OnNavigated subscribers are never notified.
			_onNavigatedSubject.OnNext(true);

			return Task.CompletedTask;
		}

		public virtual Task OnBackNavigatedAsync()
		{
			_onBackNavigatedSubject.OnNext(true);

			return Task.CompletedTask;
		}

		public void Cancel()
		{
			// A CancellationTokenSource cannot be reset, so after this call the token stays
			// cancelled for the rest of the instance's life. Repeated calls have no further
			// effect.
			_cancellationTokenSource.Cancel();
		}
	}
}
