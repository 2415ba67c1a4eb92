/*
 * Keeps past orders, the latest order and store locations in step by subscribing to three subjects
 * when the worker runs. A past-orders update picks the order with the highest Id and pushes it to
 * LatestOrderSubject. Each past order and the latest order gets its Location set to the location
 * whose LocationNo matches its pickup location, or null when none matches. All subscriptions live
 * in one CompositeDisposable, which Dispose releases.
 */
using NORRATEC.Services.Abstractions;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.StoresModule.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.CoreModule.BackgroundManagers;

public sealed class PastOrdersBackgroundManager : BackgroundWorkerBase, IDisposable
{
    /// <summary>
    /// Holds the three subscriptions made in OnRun.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly PastOrdersSubject _pastOrdersSubject;
    private readonly LocationsSubject _locationsSubject;
    private readonly LatestOrderSubject _latestOrderSubject;
    private bool _isDisposed;

    public PastOrdersBackgroundManager(
        PastOrdersSubject pastOrdersSubject,
        LocationsSubject locationsSubject,
        LatestOrderSubject latestOrderSubject)
    {
        _pastOrdersSubject = pastOrdersSubject;
        _locationsSubject = locationsSubject;
        _latestOrderSubject = latestOrderSubject;
        _disposable = new CompositeDisposable();
    }

    protected override void OnRun()
    {
        // Each handler reads the other subjects' current Value, so whichever subject changes, its
        // data is matched against the latest data of the others.
        _pastOrdersSubject.Subscribe(OnPastOrdersChanged).DisposeWith(_disposable);
        _locationsSubject.Subscribe(OnLocationsChanged).DisposeWith(_disposable);
        _latestOrderSubject.Subscribe(OnLatestOrderChanged).DisposeWith(_disposable);
    }

    private void OnPastOrdersChanged(IEnumerable<PastOrderModel> pastOrders)
    {
        List<PastOrderModel> pastOrdersAsList = pastOrders.ToList();
        if (!pastOrdersAsList.IsNullOrEmpty())
        {
            // The highest Id is taken as the latest, e.g. Ids 7, 12 and 9 publish order 12. OnNext
            // triggers OnLatestOrderChanged, which sets that order's location.
            _latestOrderSubject.OnNext(pastOrdersAsList.OrderByDescending(order => order.OnlineOrder.Id).First());
        }

        // Runs even for an empty list, in which case it changes nothing.
        SetLocationToPastOrder(pastOrdersAsList, _locationsSubject.Value);
    }

    private void OnLocationsChanged(IReadOnlyCollection<SolbeLioLocationModel> locations)
    {
        // A location change can affect any order, so both the past orders and the latest order are
        // matched again.
        SetLocationToPastOrder(_pastOrdersSubject.Value, locations);
        SetLocationToLatestOrder(_latestOrderSubject.Value, locations);
    }

    private void OnLatestOrderChanged(PastOrderModel latestOrder) => SetLocationToLatestOrder(latestOrder, _locationsSubject.Value);

    private static void SetLocationToLatestOrder(PastOrderModel latestOrder, IEnumerable<SolbeLioLocationModel> locations)
    {
        if (latestOrder is null)
        {
            return;
        }

        // FirstOrDefault sets Location to null when no location matches, which clears any earlier
        // match.
        latestOrder.Location = locations.FirstOrDefault(location => location.LocationNo == latestOrder.OnlineOrder.PickupLocation);
    }

    private static void SetLocationToPastOrder(IEnumerable<PastOrderModel> pastOrders, IReadOnlyCollection<SolbeLioLocationModel> locations)
    {
        foreach (PastOrderModel pastOrder in pastOrders)
        {
            pastOrder.Location = locations.FirstOrDefault(location => location.LocationNo == pastOrder.OnlineOrder.PickupLocation);
        }
    }

    /// <summary>
    /// Guards against a second dispose. Only the disposing path releases the subscriptions.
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

    public void Dispose() => Dispose(disposing: true);
}
