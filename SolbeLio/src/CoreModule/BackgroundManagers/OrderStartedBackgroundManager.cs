/*
 * Reloads the online menus each time a new order is started while the device has internet access.
 * OnRun combines the started-order stream with connectivity changes, keeps only non-null orders
 * seen with internet access, drops repeats of the same order and runs OnOrderStartedAsync for each
 * one that passes. The only state is the subscription held in _disposable, which Dispose releases
 * once.
 */
using NORRATEC.Services.Abstractions;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolbeLio.OrderingModule.Assignments;
using SolbeLio.OrderingModule.Models;
using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace SolbeLio.CoreModule.BackgroundManagers;

public sealed class OrderStartedBackgroundManager : BackgroundWorkerBase, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly SolbeLioCurrentOrder _currentOrder;
    private readonly SolbeLioOnlineMenusAssignment _solbeLioOnlineMenusAssignment;
    private readonly IConnectivityChangedSubject _connectivityChangedSubject;
    private bool _isDisposed;

    public OrderStartedBackgroundManager(SolbeLioCurrentOrder currentOrder,
        SolbeLioOnlineMenusAssignment solbeLioOnlineMenusAssignment,
        IConnectivityChangedSubject connectivityChangedSubject)
    {
        _currentOrder = currentOrder;
        _solbeLioOnlineMenusAssignment = solbeLioOnlineMenusAssignment;
        _connectivityChangedSubject = connectivityChangedSubject;

        _disposable = new CompositeDisposable();
    }

    protected override void OnRun()
    {
        // CombineLatest emits only after both sources have produced a value, then again whenever
        // either one changes.
        _currentOrder.StartOrderObservable.CombineLatest(_connectivityChangedSubject,
                (orderStartedModel, networkAccess) => new { OrderStartedModel = orderStartedModel, NetworkAccess = networkAccess })
            .Where(tuple => tuple.OrderStartedModel is not null && tuple.NetworkAccess == MitarelNetworkAccess.Internet)
            .DistinctUntilChanged(tuple => tuple.OrderStartedModel)
            .SubscribeTask((_, ct) => OnOrderStartedAsync(ct))
            .DisposeWith(_disposable);
    }

    private async Task OnOrderStartedAsync(CancellationToken cancellationToken)
    {
        // True is passed through to the assignment on every call, so each newly started order
        // triggers its own load.
        await _solbeLioOnlineMenusAssignment.GetOnlineMenusAsync(cancellationToken, true);
    }

    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            // Ends the combined subscription, so no further order starts are handled.
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
