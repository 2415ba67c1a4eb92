/*
 * Forwards analytics to two backends, a Firebase service and a native Facebook service. A single
 * enabled flag, computed once at construction, gates every public method, and each backend is also
 * checked for initialization on every call. Each backend call is queued through
 * AsyncHelper.FireAndForget with no cancellation and no synchronization context, so callers do not
 * wait for it. StartScreenTracking subscribes to navigation flow and turns forward navigations
 * into screen-view events through LogEvent. That subscription lives in a composite disposable that
 * Dispose releases, and the public methods log exceptions instead of rethrowing them.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Enums;
using NORRATEC.Logging.Subjects;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Extensions;
using MITAREL.Core.Utilities;

namespace NORRATEC.Services;

public sealed class NorratecAnalyticsService : INorratecAnalyticsService, IDisposable
{
    /// <summary>
    /// Holds the screen-tracking subscription; disposing it stops screen-view events.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    /// <summary>
    /// Makes a repeated Dispose call a no-op.
    /// </summary>
    private bool _isDisposed;

    private readonly IAppInstanceSettings _appInstanceSettings;
    private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
    private readonly ILogger _logger;
    private readonly NavigationFlowSubject _navigationFlowSubject;
    private readonly AsyncHelper _asyncHelper;
    private readonly INativeFacebookAnalyticsService _nativeFacebookAnalyticsService;

    /// <summary>
    /// When false, every public method returns before touching either backend.
    /// </summary>
    private readonly bool _isAnalyticsEnabled;
    /// <summary>
    /// Prevents StartScreenTracking from subscribing twice to the navigation flow.
    /// </summary>
    private bool _isScreenTrackingStarted;

    public NorratecAnalyticsService(
        IFirebaseAnalyticsService firebaseAnalyticsService,
        IAppInstanceSettings appInstanceSettings,
        ILogger logger,
        NavigationFlowSubject navigationFlowSubject,
        IMitarelAnalyticsSettings appSecrets,
        AsyncHelper asyncHelper,
        INativeFacebookAnalyticsService nativeFacebookAnalyticsService)
    {
        _firebaseAnalyticsService = firebaseAnalyticsService;
        _appInstanceSettings = appInstanceSettings;
        _logger = logger;
        _navigationFlowSubject = navigationFlowSubject;
        _asyncHelper = asyncHelper;
        _nativeFacebookAnalyticsService = nativeFacebookAnalyticsService;

        // A debugger attached at construction turns analytics off regardless of the settings flag,
        // and attaching or detaching later has no effect.
        _isAnalyticsEnabled = !Debugger.IsAttached && appSecrets.IsAnalyticsEnabled;

        _disposable = new CompositeDisposable();
    }

    public void StartScreenTracking()
    {
        try
        {
            // Unlike the other methods, which send to whichever backend is ready, this requires
            // both backends to be initialized. If either is not, it returns without setting the
            // started flag, so a later call can still start tracking.
            if (!_isAnalyticsEnabled || _isScreenTrackingStarted || !_appInstanceSettings.IsFirebaseAnalyticsInitialized ||
                !_appInstanceSettings.IsFacebookAnalyticsInitialized)
            {
                return;
            }

            // Each emission is a collection of flow changes. Null or empty ones are dropped, only
            // the last change is considered, and only Flow.NextForward produces an event.
            _navigationFlowSubject
                .Where(flowChanges => !flowChanges.IsNullOrEmpty())
                .Select(flowChanges => flowChanges.Last())
                .Where(flowChange => flowChange.Flow == Flow.NextForward)
                .AsyncSubscribe(flowChange =>
                {
                    // The sender name is passed for both constructor arguments of the screen-view
                    // event.
                    LogEvent(new ScreenViewNorratecAnalyticsEvent(
                        flowChange.SenderName,
                        flowChange.SenderName));
                }, _disposable);

            // Set only after the subscription succeeds, so if subscribing throws, the flag stays
            // false and a later call retries.
            _isScreenTrackingStarted = true;
        }
        catch (Exception ex)
        {
            _logger.Log(ex);
        }
    }

    public void SetUserId(long userId)
    {
        try
        {
            if (!_isAnalyticsEnabled)
            {
                return;
            }

            // Each backend is checked on its own, so the id still reaches whichever one is
            // initialized.
            if (_appInstanceSettings.IsFirebaseAnalyticsInitialized)
            {
                _asyncHelper.FireAndForget(() =>
                {
                    _firebaseAnalyticsService.SetUserId(userId);
                }, CancellationToken.None, AsyncMode.NoSynchronizationContext);
            }

            if (_appInstanceSettings.IsFacebookAnalyticsInitialized)
            {
                _asyncHelper.FireAndForget(() =>
                {
                    _nativeFacebookAnalyticsService.SetUserId(userId);
                }, CancellationToken.None, AsyncMode.NoSynchronizationContext);
            }
        }
        catch (Exception ex)
        {
            _logger.Log(ex);
        }
    }

    public void ClearUserId()
    {
        try
        {
            if (!_isAnalyticsEnabled)
            {
                return;
            }

            // Mirrors SetUserId, clearing the id on each initialized backend independently.
            if (_appInstanceSettings.IsFirebaseAnalyticsInitialized)
            {
                _asyncHelper.FireAndForget(() =>
                {
                    _firebaseAnalyticsService.ClearUserId();
                }, CancellationToken.None, AsyncMode.NoSynchronizationContext);
            }

            if (_appInstanceSettings.IsFacebookAnalyticsInitialized)
            {
                _asyncHelper.FireAndForget(() =>
                {
                    _nativeFacebookAnalyticsService.ClearUserId();
                }, CancellationToken.None, AsyncMode.NoSynchronizationContext);
            }
        }
        catch (Exception ex)
        {
            _logger.Log(ex);
        }
    }

    public void LogEvent(NorratecAnalyticsEventBase analyticsEvent)
    {
        try
        {
            if (!_isAnalyticsEnabled)
            {
                return;
            }

            if (_appInstanceSettings.IsFirebaseAnalyticsInitialized)
            {
                // The event name and parameters are converted on the calling thread, so a
                // conversion exception is caught and logged below. Only the send itself is queued.
                InternalFirebaseLogEvent(
                    analyticsEvent.EventType.ToFirebaseAnalyticsEventName(),
                    analyticsEvent.ToFirebaseAnalyticsParameters());
            }

            if (_appInstanceSettings.IsFacebookAnalyticsInitialized)
            {
                InternalFacebookLogEvent(
                    analyticsEvent.EventType.ToFacebookEventType(),
                    analyticsEvent.ToFacebookAnalyticsParameters());
            }
        }
        catch (Exception ex)
        {
            _logger.Log(ex);
        }
    }

    private void InternalFirebaseLogEvent(string eventId, IEnumerable<AnalyticsParameter> parameters)
    {
        // With CancellationToken.None, a queued send is never cancelled, including after Dispose.
        var cancellationToken = CancellationToken.None;
        _asyncHelper.FireAndForget(() =>
        {
            _firebaseAnalyticsService.LogEvent(eventId, parameters);
        }, cancellationToken, AsyncMode.NoSynchronizationContext);
    }

    private void InternalFacebookLogEvent(FacebookEventType eventType, IEnumerable<AnalyticsParameter> parameters)
    {
        var cancellationToken = CancellationToken.None;
        _asyncHelper.FireAndForget(() =>
        {
            _nativeFacebookAnalyticsService.LogEvent(eventType, parameters);
        }, cancellationToken, AsyncMode.NoSynchronizationContext);
    }

    /// <summary>
    /// Releases only the screen-tracking subscription; the injected services are left untouched.
    /// </summary>
    private void Dispose(bool disposing)
    {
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
        // The class has no finalizer, so the disposing argument is always true here.
        Dispose(true);
    }
}
