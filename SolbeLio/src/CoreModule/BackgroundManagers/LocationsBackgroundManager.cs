/*
 * Keeps the derived data on each location model current: favourite flag, virtual brands, distance
 * from the current position, the delivery provider types of its order types, and a status that is
 * refreshed on schedule. When the location list changes, all of this is recomputed from the
 * current value of each other subject, and a one-shot timer per location is created to fire when
 * its status is next due to change. When one of the other subjects changes, only that piece is
 * updated on the current list. Timers are keyed by LocationNo and replaced wholesale with each new
 * list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Interfaces.Models;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.DeliveryProviders;
using NORRATEC.Services.Abstractions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.StoresModule.Subjects;
using PositionChangedSubject = NORRATEC.Services.Subjects.PositionChangedSubject;

namespace SolbeLio.CoreModule.BackgroundManagers;

public sealed class LocationsBackgroundManager : BackgroundWorkerBase, IDisposable
{
    private readonly LocationsSubject                    _locationsSubject;
    private readonly FavoriteLocationIdSubject           _favoriteLocationIdSubject;
    private readonly SolbeLioVirtualBrandsSubject      _solbeLioVirtualBrandsSubject;
    private readonly PositionChangedSubject              _positionChangedSubject;
    private readonly ISolbeLioInstanceSettings         _instanceSettings;
    private readonly SolbeLioOrderTypesSubject         _orderTypesSubject;
    private readonly CompositeDisposable                 _disposable;

    /// <summary>
    /// One timer per LocationNo; because Dictionary.Add throws on a duplicate key, a list with two
    /// locations sharing a LocationNo makes timer creation throw.
    /// </summary>
    private readonly Dictionary<int, Timer>              _locationsStatusChangeTimersDictionary;

    private bool _isDisposed;

    public LocationsBackgroundManager(
        LocationsSubject locationsSubject,
        FavoriteLocationIdSubject favoriteLocationIdSubject,
        SolbeLioVirtualBrandsSubject solbeLioVirtualBrandsSubject,
        PositionChangedSubject positionChangedSubject,
        ISolbeLioInstanceSettings instanceSettings,
        SolbeLioOrderTypesSubject orderTypesSubject)
    {
        _locationsSubject              = locationsSubject;
        _favoriteLocationIdSubject     = favoriteLocationIdSubject;
        _solbeLioVirtualBrandsSubject = solbeLioVirtualBrandsSubject;
        _positionChangedSubject         = positionChangedSubject;
        _instanceSettings               = instanceSettings;
        _orderTypesSubject              = orderTypesSubject;
        _disposable                     = new CompositeDisposable();
        _locationsStatusChangeTimersDictionary = new Dictionary<int, Timer>();
    }

    protected override void OnRun()
    {
        _locationsSubject
            .Subscribe(OnLocationsChanged)
            .DisposeWith(_disposable);

        _favoriteLocationIdSubject
            .Subscribe(OnFavouriteLocationIdChanged)
            .DisposeWith(_disposable);

        _solbeLioVirtualBrandsSubject
            .Subscribe(OnVirtualBrandsChanged)
            .DisposeWith(_disposable);

        _positionChangedSubject
            .Subscribe(OnPositionChanged)
            .DisposeWith(_disposable);

        _orderTypesSubject
            .Subscribe(OnOrderTypesChanged)
            .DisposeWith(_disposable);
    }

    /// <summary>
    /// Old timers are disposed before the dictionary is cleared, so none fire for locations from
    /// the previous list.
    /// </summary>
    private void OnLocationsChanged(IEnumerable<SolbeLioLocationModel> locations)
    {
        foreach(var (_, timer) in _locationsStatusChangeTimersDictionary)
            timer.Dispose();

        _locationsStatusChangeTimersDictionary.Clear();

        // The sequence is materialised once so that filling and timer creation walk the same
        // items.
        var locationsList = locations.ToList();

        FillLocationsData(locationsList);
        CreateLocationsStatusChangeTimers(locationsList);
    }

    private void FillLocationsData(IEnumerable<SolbeLioLocationModel> locations)
    {
        foreach (var location in locations)
        {
            location.SetIsFavourite(_favoriteLocationIdSubject.Value);
            location.SetVirtualBrands(_solbeLioVirtualBrandsSubject.Value);
            location.SetDistance(_positionChangedSubject.Value, _instanceSettings.IsMetricSystem);
            FillDeliveryProviderTypes(location.OrderTypes, _orderTypesSubject.Value);
        }
    }

    private void CreateLocationsStatusChangeTimers(IEnumerable<SolbeLioLocationModel> locations)
    {
        foreach (var location in locations)
        {
            // Due time comes from GetTimeToStatusChanged and the period is infinite, so each timer
            // fires once and RefreshLocationStatusChangeTimer reschedules it.
            var timer = new Timer(_ => RefreshLocationStatusChangeTimer(location), null,
                location.GetTimeToStatusChanged(), TimeSpan.FromMilliseconds(Timeout.Infinite));
            _locationsStatusChangeTimersDictionary.Add(location.LocationNo, timer);
        }
    }

    /// <summary>
    /// The handlers below update only the locations in the subject's current value; locations that
    /// arrive later get the same data through FillLocationsData.
    /// </summary>
    private void OnFavouriteLocationIdChanged(int? favouriteLocationId)
    {
        foreach (var location in _locationsSubject.Value)
        {
            location.SetIsFavourite(favouriteLocationId);
        }
    }

    private void OnVirtualBrandsChanged(IReadOnlyCollection<SolbeLioVirtualBrand> virtualBrands)
    {
        foreach (var location in _locationsSubject.Value)
        {
            location.SetVirtualBrands(virtualBrands);
        }
    }

    private void OnPositionChanged(NorratecPosition position)
    {
        foreach (var location in _locationsSubject.Value)
        {
            location.SetDistance(position, _instanceSettings.IsMetricSystem);
        }
    }

    private void OnOrderTypesChanged(IEnumerable<OrderTypeDetailsModel> orderTypes)
    {
        var allDetailedOrderTypes = orderTypes.ToList();

        foreach (var location in _locationsSubject.Value)
        {
            FillDeliveryProviderTypes(location.OrderTypes, allDetailedOrderTypes);
        }
    }

    /// <summary>
    /// Order types are matched by Id; one with no detailed match keeps its existing
    /// DeliveryProviderType.
    /// </summary>
    private static void FillDeliveryProviderTypes(IEnumerable<IFutureOrderingOrderType> locationOrderTypes, IEnumerable<OrderTypeDetailsModel> detailedOrderTypes)
    {
        var allDetailedOrderTypes = detailedOrderTypes.ToList();
        foreach (var locationOrderType in locationOrderTypes)
        {
            OrderTypeDetailsModel? detailedOrderType = allDetailedOrderTypes
                .Find(orderType => orderType.Id == locationOrderType.Id);
            if(detailedOrderType != null)
                locationOrderType.DeliveryProviderType = detailedOrderType.SupportedDeliveryProvider;
        }
    }

    /// <summary>
    /// Timer callback on a pool thread. A location with no timer entry under its LocationNo returns
    /// without refreshing its status.
    /// </summary>
    private void RefreshLocationStatusChangeTimer(SolbeLioLocationModel location)
    {
        if(!_locationsStatusChangeTimersDictionary.TryGetValue(location.LocationNo, out var timer))
            return;

        location.RefreshStatus();

        TimeSpan timeSpan;

        // After the status refresh, the next due time is recomputed and Change is retried until it
        // returns true.
        do
        {
            timeSpan = location.GetTimeToStatusChanged();

        } while (!timer.Change(timeSpan, TimeSpan.FromMilliseconds(Timeout.Infinite)));
    }

    /// <summary>
    /// Timers are disposed alongside the subscriptions; _isDisposed turns later calls into no-ops.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
            return;

        if (disposing)
        {
            foreach (var (_, timer) in _locationsStatusChangeTimersDictionary)
                timer.Dispose();

            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
