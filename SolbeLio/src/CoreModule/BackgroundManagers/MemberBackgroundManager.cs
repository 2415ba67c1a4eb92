/*
 * Keeps the current member object in step with several separately loaded member-related data
 * sources, and keeps a cached copy of the member up to date. OnRun subscribes to the member
 * subject and to each assignment's subject; every member change goes through OnMemberChangedAsync,
 * which detects a fresh login, rewires the property-changed subscription, copies the assignments'
 * current values into the member and, after the first emission, asks each assignment to reload.
 * The assignment handlers write into whatever member the member subject currently holds, and
 * member property changes are throttled into cache writes. Every subscription is owned by
 * _disposable, so Dispose ends all of them.
 */
using NORRATEC.Core.PushNotifications;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Services.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using MITAREL.PersistentStorage.Abstractions;

namespace SolbeLio.CoreModule.BackgroundManagers;

public sealed class MemberBackgroundManager : BackgroundWorkerBase, IDisposable
{
    /// <summary>
    /// Owns every subscription this manager creates, including _memberPropertyChangedSubscription
    /// and the push-notification subscription.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds only the property-changed subscription of the current member; it is cleared on each
    /// member change so an earlier member's edits stop reaching the cache.
    /// </summary>
    private readonly CompositeDisposable _memberPropertyChangedSubscription;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly SolbeLioRedeemablePointsAssignment _solbeLioRedeemablePointsAssignment;
    private readonly SolbeLioWalletBalanceAssignment _walletBalanceAssignment;
    private readonly PushNotificationsInitializedSubject _pushNotificationsInitializedSubject;
    private readonly LoyaltyProgramsAssignment _loyaltyProgramsAssignment;
    private readonly SolbeLioNutritionalPreferencesAssignment _nutritionalPreferencesAssignment;
    private readonly ICacheService _cacheService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly IPushNotificationsHandler _pushNotificationsHandler;
    private readonly ISolbeLioPaymentService _solbeLioPaymentService;
    private readonly ISolbeLioOrderingService _solbeLioOrderingService;
    private readonly SolbeLio.RewardsModule.Interfaces.ISolbeLioRewardsService _solbeLioRewardsService;
    private readonly SolbeLioMemberDiscountDollarsAssignment _solbeLioMemberDiscountDollarsAssignment;
    private bool _isDisposed;
    /// <summary>
    /// False until the first member emission has been handled; it decides whether that emission
    /// only fills data or also triggers a reload.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// The previously seen member, kept so the next emission can be compared against it to detect a
    /// login.
    /// </summary>
    private SolbeLioMember? _member;
    private IDisposable? _pushNotificationsSubscription;

    public MemberBackgroundManager(SolbeLioMemberSubject solbeLioMemberSubject,
        ICacheService cacheService,
        SolbeLioRedeemablePointsAssignment solbeLioRedeemablePointsAssignment,
        LoyaltyProgramsAssignment loyaltyProgramsAssignment,
        SolbeLioNutritionalPreferencesAssignment nutritionalPreferencesAssignment,
        IAsyncHelper asyncHelper,
        IPushNotificationsHandler pushNotificationsHandler,
        ISolbeLioPaymentService solbeLioPaymentService,
        ISolbeLioOrderingService solbeLioOrderingService,
        SolbeLio.RewardsModule.Interfaces.ISolbeLioRewardsService solbeLioRewardsService,
        SolbeLioMemberDiscountDollarsAssignment solbeLioMemberDiscountDollarsAssignment,
        SolbeLioWalletBalanceAssignment walletBalanceAssignment,
        PushNotificationsInitializedSubject pushNotificationsInitializedSubject)
    {
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _cacheService = cacheService;
        _solbeLioRedeemablePointsAssignment = solbeLioRedeemablePointsAssignment;
        _loyaltyProgramsAssignment = loyaltyProgramsAssignment;
        _nutritionalPreferencesAssignment = nutritionalPreferencesAssignment;
        _asyncHelper = asyncHelper;
        _pushNotificationsHandler = pushNotificationsHandler;
        _solbeLioPaymentService = solbeLioPaymentService;
        _solbeLioOrderingService = solbeLioOrderingService;
        _solbeLioRewardsService = solbeLioRewardsService;
        _solbeLioMemberDiscountDollarsAssignment = solbeLioMemberDiscountDollarsAssignment;
        _walletBalanceAssignment = walletBalanceAssignment;
        _pushNotificationsInitializedSubject = pushNotificationsInitializedSubject;

        _disposable = new CompositeDisposable();

        _memberPropertyChangedSubscription = new CompositeDisposable();
        // Nesting it here means disposing _disposable also ends the current member's
        // property-changed subscription.
        _disposable.Add(_memberPropertyChangedSubscription);
    }

    protected override void OnRun()
    {
        // Subscribed first so member changes are wired before the assignment subjects are
        // subscribed.
        _solbeLioMemberSubject.SubscribeTask(OnMemberChangedAsync).DisposeWith(_disposable);

        _solbeLioRedeemablePointsAssignment.Subject.AsyncSubscribe(OnRedeemablePointsChanged).DisposeWith(_disposable);
        _solbeLioMemberDiscountDollarsAssignment.Subject.AsyncSubscribe(OnMemberDiscountDollarsChanged).DisposeWith(_disposable);
        _loyaltyProgramsAssignment.Subject.AsyncSubscribe(OnLoyaltyProgramChanged).DisposeWith(_disposable);
        _nutritionalPreferencesAssignment.Subject.AsyncSubscribe(OnNutritionalPreferencesChanged).DisposeWith(_disposable);
        _walletBalanceAssignment.Subject.AsyncSubscribe(OnMemberWalletBalanceChanged).DisposeWith(_disposable);
    }

    private async Task OnMemberChangedAsync(SolbeLioMember? member, CancellationToken cancellationToken)
    {
        // The login check must run before _member is overwritten; assigning first would compare
        // the new member with itself and never see the transition.
        if (!_member.IsMemberLogged() && member.IsMemberLogged())
        {
            OnMemberLogged(member!, cancellationToken);
        }

        _member = member;
        _memberPropertyChangedSubscription.Clear();

        await Task.CompletedTask;

        // A null member still counts as the first emission, so a member that arrives after a null
        // will also be reloaded.
        if (member is null)
        {
            _isInitialized = true;
            return;
        }

        // Throttle waits for 20 ms of quiet and runs on the Rx default scheduler: three property
        // sets 5 ms apart produce one cache write about 20 ms after the last one.
        member.GetPropertyChangedObservable()
            .Throttle(TimeSpan.FromMilliseconds(20))
            .Subscribe(_ => OnMemberPropertyChanged())
            .DisposeWith(_memberPropertyChangedSubscription);

        FillMemberData();

        // On the first non-null emission only the existing values are copied; on later emissions,
        // e.g. a second member value, FillMemberData runs and then every assignment is asked to
        // reload.
        if (_isInitialized)
        {
            RefreshMemberData(cancellationToken);
        }

        _isInitialized = true;
    }

    private void OnMemberLogged(SolbeLioMember member, CancellationToken cancellationToken)
    {
        // Past orders are refreshed without awaiting, so login handling is not held up by it.
        _asyncHelper.FireTaskAndForget(() => _solbeLioOrderingService.RefreshPastOrdersAsync(cancellationToken));

        // The previous subscription is disposed first so repeated logins do not leave several
        // registrations running.
        _pushNotificationsSubscription?.Dispose();
        _pushNotificationsSubscription = _pushNotificationsInitializedSubject
            .Where(_ => _pushNotificationsInitializedSubject.Value)
            .SubscribeTask((_, __) => _pushNotificationsHandler.RegisterForPushNotificationsAsync(member.Id))
            .DisposeWith(_disposable);

        // Both subscriptions live only until this method returns, because they are declared with
        // using var.
        using var cardsSubscription = _solbeLioPaymentService.ObserveCards(cancellationToken, true).Subscribe();
        using var offersSubscription = _solbeLioRewardsService.ObserveActiveRewards(cancellationToken, true).Subscribe();
    }

    private void RefreshMemberData(CancellationToken cancellationToken)
    {
        // Each source is requested with true and subscribed; the using block disposes all five
        // subscriptions, in reverse order, as soon as the last one is made.
        using (_solbeLioRedeemablePointsAssignment.GetRedeemablePoints(cancellationToken, true).Subscribe())
        using (_loyaltyProgramsAssignment.GetLoyaltyPrograms(cancellationToken, true).Subscribe())
        using (_nutritionalPreferencesAssignment.GetPreferences(cancellationToken, true).Subscribe())
        using (_solbeLioMemberDiscountDollarsAssignment.GetMemberDiscountDollars(cancellationToken, true).Subscribe())
        using (_walletBalanceAssignment.ObserveWalletBalance(cancellationToken, true).Subscribe())
        {
        }
    }

    /// <summary>
    /// Pushes the assignments' current subject values into the member, since subjects that already
    /// hold a value may not emit again for a new member.
    /// </summary>
    private void FillMemberData()
    {
        OnRedeemablePointsChanged(_solbeLioRedeemablePointsAssignment.Subject.Value);
        OnLoyaltyProgramChanged(_loyaltyProgramsAssignment.Subject.Value);
        OnNutritionalPreferencesChanged(_nutritionalPreferencesAssignment.Subject.Value);
        OnMemberDiscountDollarsChanged(_solbeLioMemberDiscountDollarsAssignment.Subject.Value);
        OnMemberWalletBalanceChanged(_walletBalanceAssignment.Subject.Value);
    }

    private void OnRedeemablePointsChanged(SolbeLioRedeemablePoints? redeemablePointsModel)
    {
        // A missing points model is written as 0 rather than skipped; with no current member this
        // is a no-op.
        _solbeLioMemberSubject.Value?.UpdateRedeemablePoints(redeemablePointsModel?.Points ?? 0m);
    }

    private void OnMemberDiscountDollarsChanged(SolbeLioMemberDiscountDollars? discountDollars)
    {
        _solbeLioMemberSubject.Value?.UpdateDiscountDollars(discountDollars);
    }

    private void OnMemberWalletBalanceChanged(SolbeLioMemberWalletBalance? walletBalance)
    {
        _solbeLioMemberSubject.Value?.UpdateWalletBalance(walletBalance);
    }

    private void OnLoyaltyProgramChanged(IReadOnlyCollection<SolbeLioLoyaltyProgram>? loyaltyPrograms)
    {
        _solbeLioMemberSubject.Value?.UpdateLoyaltyPrograms(loyaltyPrograms);
    }

    private void OnNutritionalPreferencesChanged(IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel>? nutritionalPreferences)
    {
        _solbeLioMemberSubject.Value?.UpdateNutritionalPreferences(nutritionalPreferences);
    }

    private void OnMemberPropertyChanged()
    {
        // The old entry is always removed first, so when the member subject holds null the cache
        // ends up with no member entry at all.
        _cacheService.Delete<CacheableSolbeLioMember>();

        if (_solbeLioMemberSubject.Value is null)
        {
            return;
        }

        var cacheableSolbeLioMember = new CacheableSolbeLioMember(_solbeLioMemberSubject.Value);
        _cacheService.Add(cacheableSolbeLioMember);
    }

    private void Dispose(bool disposing)
    {
        // Makes repeated Dispose calls no-ops.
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
        Dispose(disposing: true);
    }
}
