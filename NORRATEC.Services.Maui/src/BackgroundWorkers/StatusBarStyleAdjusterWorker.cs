/*
 * Keeps the status bar style in step with the visible page. Once run, it subscribes to navigation
 * flow events and, whenever a main page exists, hands the topmost page that implements
 * IStatusBarStylePage to the style manager. It checks the popup stack first, then the Shell's
 * current page, then the last page of the main page's navigation stack, and stops at the first
 * match. The subscription is held in a composite disposable that Dispose releases, and nothing is
 * observed until OnRun has been called.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Services.Abstractions;
using Microsoft.Maui.Controls;
using Mopups.Interfaces;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Models;

namespace NORRATEC.Services.Maui.BackgroundWorkers;

/// <inheritdoc />
public sealed class StatusBarStyleAdjusterWorker : BackgroundWorkerBase, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly IPopupNavigation _popupNavigation;
    private readonly INavigationFlowSubject _navigationFlowSubject;
    private readonly IStatusBarStyleManager _statusBarStyleManager;

    private bool _isDisposed;

    public StatusBarStyleAdjusterWorker(INavigationFlowSubject navigationFlowSubject, IPopupNavigation popupNavigation, IStatusBarStyleManager statusBarStyleManager)
    {
        _navigationFlowSubject = navigationFlowSubject;
        _popupNavigation = popupNavigation;
        _statusBarStyleManager = statusBarStyleManager;
        _disposable = new CompositeDisposable();
    }

    protected override void OnRun()
    {
        // The filter drops events that arrive before a main page is set, so the page lookup below
        // only runs once there is a root page to inspect.
        _disposable.Add(_navigationFlowSubject.Where(_ => Application.Current?.MainPage is not null)
            .Subscribe(_ =>
            {
                OnNavigationFlowChanged();
            }));
    }

    private void OnNavigationFlowChanged()
    {
        //Popup pages
        if (_popupNavigation.PopupStack.LastOrDefault() is IStatusBarStylePage popupPage)
        {
            // A popup sits above every other page, so it wins. Returning here keeps the page
            // underneath from overwriting its style.
            _statusBarStyleManager.TrackPage(popupPage);

            return;
        }

        //ShellPage
        if (Application.Current?.MainPage is Shell shell && shell.CurrentPage is IStatusBarStylePage pageFromShell)
        {
            _statusBarStyleManager.TrackPage(pageFromShell);

            return;
        }

        //Page of type NavigationPage
        if (Application.Current?.MainPage?.Navigation.NavigationStack.LastOrDefault() is IStatusBarStylePage pageFromNavigationBasedPage)
        {
            _statusBarStyleManager.TrackPage(pageFromNavigationBasedPage);
        }
    }

    #region IDisposable

    /// <summary>
    /// If called with true - it will free up resources
    /// </summary>
    /// <param name="disposing"></param>
    private void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here, so the composite disposable and its subscription are
        // released only once.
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

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
    }

    #endregion
}
