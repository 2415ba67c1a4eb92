/*
 * Forwards analytics calls to every resolved handler. Setting the user id, clearing it and logging
 * events are each dispatched on the main thread, without waiting, to the handlers that report
 * themselves initialized. Calls are dropped when analytics is disabled in settings, when no
 * handlers were resolved, or when none is initialized yet. Exceptions raised while choosing and
 * scheduling handlers are logged, not passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace MITAREL.Analytics.Services;

public sealed class MitarelAnalyticsService : IMitarelAnalyticsService, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly INavigationFlowSubject _navigationFlowSubject;
    private readonly IReadOnlyList<IMitarelAnalyticsHandler> _analyticsHandlers;
    private readonly IMitarelAnalyticsSettings _settings;
    private readonly IAsyncHelper _asyncHelper;
    private readonly IMitarelLogger _logger;
    private bool _isDisposed;

    public MitarelAnalyticsService(INavigationFlowSubject navigationFlowSubject,
        IMitarelLogger logger,
        IAsyncHelper asyncHelper,
        IMitarelServiceContainer serviceProvider,
        IMitarelAnalyticsSettings settings)
    {
        // Handlers are resolved once, at construction. With none registered the list is empty, so
        // every public call returns early.
        _analyticsHandlers =
            serviceProvider.ResolveServicesOrEmpty<IMitarelAnalyticsHandler>().ToReadOnlyList();
        _navigationFlowSubject = navigationFlowSubject;
        _logger = logger;
        _asyncHelper = asyncHelper;
        _settings = settings;
        _disposable = new CompositeDisposable();
    }

    public void SetUserId(long userId)
    {
        try
        {
            if (!IsAnalyticsReady())
            {
                return;
            }

            // Readiness only proves that at least one handler is initialized, so each handler is
            // filtered again and uninitialized ones miss this call.
            foreach (var analyticsHandler in _analyticsHandlers.Where(handler => handler.IsInitialized))
            {
                // Dispatch is fire-and-forget, so this method does not wait for the handler to
                // finish its work.
                _asyncHelper.FireOnMainThreadAndForget(() => analyticsHandler.SetUserId(userId));
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
        }
    }

    public void ClearUserId()
    {
        try
        {
            if (!IsAnalyticsReady())
            {
                return;
            }

            foreach (var analyticsHandler in _analyticsHandlers.Where(handler => handler.IsInitialized))
            {
                _asyncHelper.FireOnMainThreadAndForget(() => analyticsHandler.ClearUserId());
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
        }
    }

    public void LogEvent(Abstractions.Models.Events.MitarelAnalyticsEventBase analyticsEvent)
    {
        try
        {
            if (!IsAnalyticsReady())
            {
                return;
            }

            foreach (var analyticsHandler in _analyticsHandlers.Where(handler => handler.IsInitialized))
            {
                // The same event instance is handed to every initialized handler.
                _asyncHelper.FireOnMainThreadAndForget(() => analyticsHandler.LogEvent(analyticsEvent));
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
        }
    }

    /// <summary>
    /// For example, with analytics enabled and three handlers of which none is initialized, this
    /// returns false and the call is dropped.
    /// </summary>
    private bool IsAnalyticsReady()
    {
        return IsAnalyticsAvailable() && _analyticsHandlers!.Any(settings => settings.IsInitialized);
    }

    private bool IsAnalyticsAvailable()
    {
        return _settings.IsAnalyticsEnabled && !_analyticsHandlers.IsNullOrEmpty();
    }

    private void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls dispose the composite only once.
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

    public void Dispose()
    {
        Dispose(true);
    }
}
