/*
 * Publishes the device's network access through a ConnectivityChangedSubject. The constructor
 * listens to the platform ConnectivityChanged event, starts the stream with the current access,
 * and maps each value to MitarelNetworkAccess. A value goes to OnNext only when it differs from
 * the subject's present value. Dispose detaches the event listener.
 */
using Microsoft.Maui.Networking;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Subjects;

namespace NORRATEC.Extensions.Maui.Subjects;

public sealed class MauiConnectivityChangedSubject : ConnectivityChangedSubject
{
    private readonly IDisposable _connectivityChangedSubscription;
    private bool _isDisposed;

    /// <summary>
    /// Starts with the device's current access and follows the platform's changes.
    /// </summary>
    public MauiConnectivityChangedSubject()
    {
        // StartWith on Scheduler.Immediate pushes the current access synchronously during
        // construction, so it reaches OnNext before the constructor returns.
        _connectivityChangedSubscription = Observable
            .FromEventPattern<ConnectivityChangedEventArgs>(
                handler => Connectivity.Current.ConnectivityChanged += handler,
                handler => Connectivity.Current.ConnectivityChanged -= handler)
            .Select(pattern => pattern.EventArgs.NetworkAccess)
            .StartWith(Scheduler.Immediate, Connectivity.Current.NetworkAccess)
            .Select(networkAccess => networkAccess.ToMitarelNetworkAccess())
            .Where(NetworkAccessChanged)
            .Subscribe(OnNext);
    }

    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            // The event subscription is released only on explicit disposal, and the flag stops a
            // second Dispose call from releasing it again; base.Dispose still runs on every call.
            if (disposing)
            {
                _connectivityChangedSubscription.Dispose();
            }

            _isDisposed = true;
        }

        base.Dispose(disposing);
    }

    private bool NetworkAccessChanged(MitarelNetworkAccess norratecNetworkAccess)
    {
        return !ValueIsEqualTo(norratecNetworkAccess);
    }
}
