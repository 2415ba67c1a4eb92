/*
 * Turns order, cart and member changes into analytics calls. OnRun subscribes to the current
 * order's start stream, its cart's change stream and the member subject, and DisposeWith adds each
 * subscription to one CompositeDisposable so that Dispose ends all three together. Order starts
 * become an OnlineMenuOpenedMitarelAnalyticsEvent. Cart additions, removals and clears become
 * add-to-cart or remove-from-cart events tagged with the instance currency code and the current
 * order's location number. Member changes set or clear the analytics user id.
 */
using BusinessLogic.Core.Models.Cart;
using NORRATEC.Interfaces;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using NORRATEC.Services.Abstractions;
using ReactiveUI;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Models;
using MITAREL.Analytics.Abstractions;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Core.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;

namespace SolbeLio.CoreModule.BackgroundManagers;

public sealed class AnalyticsEventsBackgroundManager : BackgroundWorkerBase, IDisposable
{
    /// <summary>
    /// Holds the three subscriptions made in OnRun; disposing it unsubscribes them all at once.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    /// <summary>
    /// Set by Dispose(bool) so that a second Dispose call returns early without touching the
    /// subscriptions again.
    /// </summary>
    private bool _isDisposed;

    public AnalyticsEventsBackgroundManager(
        SolbeLioCurrentOrder solbeLioCurrentOrder,
        IMitarelAnalyticsService mitarelAnalyticsService,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        SolbeLioMemberSubject solbeLioMemberSubject)
    {
        _solbeLioCurrentOrder = solbeLioCurrentOrder;
        _mitarelAnalyticsService = mitarelAnalyticsService;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _disposable = new CompositeDisposable();
    }

    protected override void OnRun()
    {
        // WhereNotNull drops null start models, so OnOrderStarted can read Location and OrderType
        // without a null check.
        _solbeLioCurrentOrder.StartOrderObservable.WhereNotNull().AsyncSubscribe(OnOrderStarted)
            .DisposeWith(_disposable);
        _solbeLioCurrentOrder.Cart.CartChangedObservable.AsyncSubscribe(OnCartItemsChanged).DisposeWith(_disposable);
        _solbeLioMemberSubject.AsyncSubscribe(OnMemberChanged).DisposeWith(_disposable);
    }

    private void OnOrderStarted(OrderStartedModel orderStartedModel)
    {
        // The pickup time is passed in its string form, or as null when no time was chosen.
        _mitarelAnalyticsService.LogEvent(
            new OnlineMenuOpenedMitarelAnalyticsEvent(
                orderStartedModel.Location.LocationNo,
                orderStartedModel.OrderType.Id,
                orderStartedModel.SelectedPickUpTime?.ToString()));
    }

    private void OnCartItemsChanged(ICartChangedArgs cartChangedArgs)
    {
        // Type patterns pick the handler; discount additions and quantity changes produce no
        // event.
        switch (cartChangedArgs)
        {
            case CartItemAddedArgs cartItemAddedArgs:
                _mitarelAnalyticsService.LogEvent(
                    cartItemAddedArgs.AddedItem.ToAddToCartNorratecAnalyticsEvent(_solbeLioInstanceSettings.CurrencyCode,
                        _solbeLioCurrentOrder.Location.LocationNo));
                break;
            case SaleDiscountAddedArgs:
                break;
            case CartItemRemovedArgs cartItemRemovedArgs:
                // A removal without a removed item logs nothing; return has the same effect as
                // break here, since nothing follows the switch.
                if (cartItemRemovedArgs.RemovedItem is null)
                {
                    return;
                }

                _mitarelAnalyticsService.LogEvent(cartItemRemovedArgs.RemovedItem.ToRemoveFromCartNorratecAnalyticsEvent(
                    _solbeLioInstanceSettings.CurrencyCode, _solbeLioCurrentOrder.Location.LocationNo));
                break;
            case CartClearedArgs cartClearedArgs:
                // The clear event reads the current order's location, so it is only logged while
                // an order is set; clears with no order set are dropped.
                if (_solbeLioCurrentOrder.IsSet is false)
                {
                    break;
                }

                _mitarelAnalyticsService.LogEvent(cartClearedArgs.ClearedItems.ToRemoveFromCartNorratecAnalyticsEvent(
                    _solbeLioInstanceSettings.CurrencyCode, _solbeLioCurrentOrder.Location.LocationNo));
                break;
            case CartItemQuantityChanged:
                break;
            // Any other args type, and a null args value, which matches none of the type patterns,
            // raises ArgumentOutOfRangeException with the type's full name or "null" in the
            // message.
            default:
                throw new ArgumentOutOfRangeException(nameof(cartChangedArgs), cartChangedArgs,
                    $"{cartChangedArgs?.GetType().FullName ?? "null"} is not supported");
        }
    }

    private void OnMemberChanged(SolbeLioMember? member)
    {
        // A non-null member sets its Id as the analytics user id; null clears it.
        if (member is not null)
        {
            _mitarelAnalyticsService.SetUserId(member.Id);
        }
        else
        {
            _mitarelAnalyticsService.ClearUserId();
        }
    }

    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        // Only the public Dispose passes true; the flag check above makes sure the subscriptions
        // are disposed at most once.
        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
