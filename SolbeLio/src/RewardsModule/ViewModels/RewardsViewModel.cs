/*
 * Drives the rewards screen by mirroring the signed-in member, the active rewards and whether any
 * loyalty programs exist from observables subscribed in the constructor. It also offers commands
 * to refresh, log in, redeem, start an order, open the rules page and activate a voucher. The
 * refresh command makes several services reload but never reads their results, because Member,
 * Rewards and HasLoyaltyPrograms change only through those subscriptions. Dispose ends all the
 * subscriptions together through one CompositeDisposable.
 */
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using System;
using System.Collections.Generic;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.Services.Subjects;
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Interfaces.Enums;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.RewardsModule.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.RewardsModule.ViewModels;

public sealed class RewardsViewModel : ShellViewModelBase, IDisposable
{
    /// <summary>
    /// Holds all three subscriptions made in SubscribeToObservables so Dispose can end them with
    /// one call.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ISolbeLioRewardsService _solbeLioRewardsService;
    private readonly SolbeLioRedeemablePointsAssignment _solbeLioRedeemablePointsAssignment;
    private readonly LoyaltyProgramsAssignment _loyaltyProgramsAssignment;
    private readonly SolbeLioLoyaltyProgramsSubject _solbeLioLoyaltyProgramsSubject;
    private readonly IExternalBrowserService _externalBrowserService;
    private readonly SolbeLioMemberDiscountDollarsAssignment _discountDollarsAssignment;
    private bool _isDisposed;
    private SolbeLioMember _member;
    private bool _isRefreshing;
    private IList<NorratecRewardBase> _rewards;
    private bool _hasLoyaltyPrograms;

    /// <summary>
    /// Derived from Member and has no setter of its own, so the Member setter raises its change
    /// notification.
    /// </summary>
    public bool IsMemberLogged => Member.IsMemberLogged();
    public bool IsDiscountDollarsEnabled { get; }
    public SolbeLioMember Member
    {
        get => _member;
        // The callback runs only when the value actually changes, which keeps bindings to
        // IsMemberLogged in step with Member.
        private set => SetProperty(ref _member, value, () => OnPropertyChanged(nameof(IsMemberLogged)));
    }
    public bool IsRefreshing { get => _isRefreshing; set => SetProperty(ref _isRefreshing, value); }
    public IList<NorratecRewardBase> Rewards { get => _rewards; private set => SetProperty(ref _rewards, value); }
    public bool HasLoyaltyPrograms { get => _hasLoyaltyPrograms; private set => SetProperty(ref _hasLoyaltyPrograms, value); }
    public bool ShowPointsAccountBalance { get; }

    public ICommand RefreshCommand { get; }
    public ICommand LogInCommand { get; }
    public ICommand OpenRewardCommand { get; }
    public ICommand OrderNowCommand { get; }
    public ICommand OpenRewardsRulesExternalUrlCommand { get; }
    public ICommand ActivateVoucherCommand { get; }

    public RewardsViewModel(IAppNavigationService navigationService, IPopupService popupService,
        ShellViewModelCreatedSubject shellViewModelCreatedSubject, SolbeLioMemberSubject solbeLioMemberSubject,
        ISolbeLioRewardsService solbeLioRewardsService,
        SolbeLioRedeemablePointsAssignment solbeLioRedeemablePointsAssignment,
        LoyaltyProgramsAssignment loyaltyProgramsAssignment,
        SolbeLioLoyaltyProgramsSubject solbeLioLoyaltyProgramsSubject,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        IExternalBrowserService externalBrowserService,
        SolbeLioMemberDiscountDollarsAssignment discountDollarsAssignment,
        ApiInfoSubject apiInfoSubject)
        : base(navigationService, popupService, shellViewModelCreatedSubject)
    {
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _solbeLioRewardsService = solbeLioRewardsService;
        _solbeLioRedeemablePointsAssignment = solbeLioRedeemablePointsAssignment;
        _loyaltyProgramsAssignment = loyaltyProgramsAssignment;
        _solbeLioLoyaltyProgramsSubject = solbeLioLoyaltyProgramsSubject;
        _externalBrowserService = externalBrowserService;
        _discountDollarsAssignment = discountDollarsAssignment;
        _disposable = new CompositeDisposable();

        // Concurrent runs are allowed, so a new refresh can start while another is still running;
        // each run sets IsRefreshing to false when its own tasks finish.
        RefreshCommand = new AsyncRelayCommand(OnRefreshCommandAsync, AsyncRelayCommandOptions.AllowConcurrentExecutions);
        LogInCommand = new AsyncRelayCommand(OnLogInCommandAsync);
        OpenRewardCommand = new AsyncRelayCommand<NorratecRewardBase>(OnOpenRewardCommandAsync);
        OrderNowCommand = new AsyncRelayCommand(OnOrderNowCommandAsync);
        OpenRewardsRulesExternalUrlCommand = new AsyncRelayCommand(OnOpenRewardsRulesExternalUrlCommandAsync);
        ActivateVoucherCommand = new AsyncRelayCommand(OnActivateVoucherCommandAsync);

        ShowPointsAccountBalance = solbeLioInstanceSettings.ShowPointsAccountBalance;
        // Read once at construction; the null-forgiving operator assumes the API info subject
        // already holds a value, and this get-only flag never changes afterwards.
        IsDiscountDollarsEnabled = apiInfoSubject.Value!.HasFeature(Feature.DiscountDollars);

        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        _solbeLioMemberSubject.Subscribe(member => Member = member)
            .DisposeWith(_disposable);

        // ToList copies each emitted collection into a new list, so every emission gives a new
        // reference and raises a change notification for Rewards.
        _solbeLioRewardsService.ObserveActiveRewards(_cancellationToken)
            .Subscribe(rewards => Rewards = rewards.ToList())
            .DisposeWith(_disposable);

        _solbeLioLoyaltyProgramsSubject.Subscribe(
                loyaltyPrograms => HasLoyaltyPrograms = !loyaltyPrograms.IsNullOrEmpty())
            .DisposeWith(_disposable);
    }

    private async Task OnRefreshCommandAsync()
    {
        // The reward, loyalty-program and points reloads always start, all with forceRefresh set,
        // and are awaited together as one group.
        var tasks = new List<Task>
        {
            _solbeLioRewardsService.GetActiveRewardsAsync(_cancellationToken, forceRefresh: true),
            _loyaltyProgramsAssignment.GetLoyaltyProgramsAsync(_cancellationToken, forceRefresh: true),
            _solbeLioRedeemablePointsAssignment.GetRedeemablePointsAsync(_cancellationToken, forceRefresh: true)
        };

        // Discount balances are only fetched when the discount dollars feature is on, matching
        // IsDiscountDollarsEnabled.
        if (IsDiscountDollarsEnabled)
        {
            tasks.Add(_discountDollarsAssignment.GetMemberDiscountDollarsAsync(_cancellationToken, forceRefresh: true));
        }

        await Task.WhenAll(tasks);
        IsRefreshing = false;
    }

    private async Task OnLogInCommandAsync()
    {
        await _popupService.ShowPopupAsync<LogInSignUpViewModel, LogInSignUpNavigationModel>(
            new LogInSignUpNavigationModel(LogInSignUpTab.LogIn));
    }

    async Task OnOpenRewardCommandAsync(NorratecRewardBase reward)
    {
        // Redeems straight through the rewards service; this command shows no popup.
        await _solbeLioRewardsService.RedeemRewardAsync(reward, _cancellationToken);
    }

    private async Task OnOrderNowCommandAsync()
    {
        await _navigationService.NavigateToAsync<OrderViewModel>();
    }

    private async Task OnOpenRewardsRulesExternalUrlCommandAsync()
    {
        await _externalBrowserService.OpenAsync(ExternalUrlResourcesBase.RewardsRulesExternalUrl);
    }

    private async Task OnActivateVoucherCommandAsync()
    {
        await _popupService.ShowPopupAsync<ActivateVoucherViewModel>();
    }

    /// <summary>
    /// The _isDisposed flag makes repeated calls do nothing; the subscriptions are released only
    /// when disposing is true.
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

    /// <summary>
    /// The class has no finalizer, so this is the only caller of Dispose(bool) and the only path
    /// that releases the subscriptions.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }
}
