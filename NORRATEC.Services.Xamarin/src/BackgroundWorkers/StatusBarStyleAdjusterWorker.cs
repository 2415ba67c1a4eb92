/*
 * Keeps the status bar style in step with the page in front. On each navigation flow change after
 * a main page exists, it hands the front page to the style manager. The top popup comes before the
 * shell's current page, which comes before the last page of the main page's navigation stack. Only
 * pages implementing IStatusBarStylePage count.
 */
using NORRATEC.Logging.Abstractions.Models;
using NORRATEC.Logging.Subjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Services.Abstractions;
using Rg.Plugins.Popup.Contracts;
using System;
using System.Reactive.Disposables;
using Xamarin.Forms;
using System.Linq;
using System.Reactive.Linq;

namespace NORRATEC.Services.Xamarin.BackgroundWorkers
{
    public sealed class StatusBarStyleAdjusterWorker : BackgroundWorkerBase, IDisposable
    {
        public StatusBarStyleAdjusterWorker(NavigationFlowSubject navigationFlowSubject,
                                            IPopupNavigation popupNavigation,
                                            IStatusBarStyleManager statusBarStyleManager)
        {
            _navigationFlowSubject = navigationFlowSubject;
            _popupNavigation = popupNavigation;
            _statusBarStyleManager = statusBarStyleManager;
            _disposable = new CompositeDisposable();
        }

        private readonly CompositeDisposable _disposable;
        private readonly IPopupNavigation _popupNavigation;
        private readonly NavigationFlowSubject _navigationFlowSubject;
        private readonly IStatusBarStyleManager _statusBarStyleManager;
        private bool _isDisposed;

        protected override void OnRun()
        {
            // The subscription is kept in the composite so Dispose ends it, and changes emitted
            // while MainPage is still null are dropped.
            _disposable.Add(_navigationFlowSubject.Where(_ => Application.Current?.MainPage != null).Subscribe(_ =>
            {
                OnNavigationFlowChanged();
            }));
        }

        private void OnNavigationFlowChanged()
        {
            // Only the topmost popup is checked: if it is not a style page, the lookup falls
            // through even when lower popups are, and when no candidate matches nothing is
            // tracked.
            if (_popupNavigation.PopupStack.LastOrDefault() is IStatusBarStylePage popupPage)
            {
                _statusBarStyleManager.TrackPage(popupPage);
                return;
            }

            if (Application.Current?.MainPage is Shell shell && shell.CurrentPage is IStatusBarStylePage shellPage)
            {
                _statusBarStyleManager.TrackPage(shellPage);
                return;
            }

            if (Application.Current?.MainPage?.Navigation.NavigationStack.LastOrDefault() is IStatusBarStylePage tabPage)
            {
                _statusBarStyleManager.TrackPage(tabPage);
                return;
            }
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls return here, so the composite is disposed once.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        public new void Dispose()
        {
            Dispose(true);
        }
    }
}
