/*
 * A view model for the rewards screen that copies the current member, the active rewards and
 * whether any loyalty programs exist from observable sources into bindable properties. It also
 * exposes commands to refresh, log in, open a reward, start an order and open the rewards rules
 * page. Subscriptions made in the constructor are gathered in one composite disposable, which
 * Dispose releases. Redeeming a reward passes the popup result and two cart checks before the
 * reward is published on a subject and the order screen opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ApiService.Services.Subjects;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.RewardsModule.Interfaces;
using SolbeLio.RewardsModule.Models;
using SolbeLio.RewardsModule.NavigationModels;
using SolbeLio.RewardsModule.Subjects;
using NorratecRewardBase = BusinessLogic.Core.Models.Rewards.NorratecRewardBase;

namespace SolbeLio.RewardsModule.ViewModels;

public sealed partial class RewardsViewModel : ShellViewModelBase, IDisposable
{
    /// <summary>
    /// Returns false while no member has been received, because Member is null until the member
    /// subject emits.
    /// </summary>
    public bool IsMemberLogged => Member?.IsMemberLogged ?? false;

    public SolbeLioMember Member
    {
        get => _member;
        
        // Also raises a change for IsMemberLogged, since that property is derived from Member and
        // has no change notification of its own.
        private set => SetProperty(ref _member, value, () => OnPropertyChanged(nameof(IsMemberLogged)));
    }

    /// <summary>
    /// Within this class it is only set back to false, by the refresh command once all loads have
    /// finished.
    /// </summary>
    public bool IsRefreshing
    {
        get => _isRefreshing;
        set => SetProperty(ref _isRefreshing, value);
    }

    /// <summary>
    /// Replaced with a new list each time the active-rewards observable emits.
    /// </summary>
    public IList<NorratecRewardBase> Rewards
    {
        get => _rewards;

        private set => SetProperty(ref _rewards, value);
    }

    /// <summary>
    /// True when the latest loyalty-program emission is neither null nor empty.
    /// </summary>
    public bool HasLoyaltyPrograms
    {
        get => _hasLoyaltyPrograms;

        private set => SetProperty(ref _hasLoyaltyPrograms, value);
    }

    public RewardsViewModel(IAppNavigationService navigationService, IPopupService popupService, ShellViewModelCreatedSubject shellViewModelCreatedSubject, SolbeLioMemberSubject solbeLioMemberSubject, ISolbeLioRewardsService solbeLioRewardsService,
        RewardToRedeemSubject rewardToRedeemSubject, SolbeLioCurrentOrder currentOrder, SolbeLioRedeemablePointsAssignment solbeLioRedeemablePointsAssignment,
        LoyaltyProgramsAssignment loyaltyProgramsAssignment, SolbeLioLoyaltyProgramsSubject solbeLioLoyaltyProgramsSubject, ISolbeLioInstanceSettings solbeLioInstanceSettings,
        IExternalBrowserService externalBrowserService, SolbeLioMemberDiscountDollarsAssignment discountDollarsAssignment, ApiInfoSubject apiInfoSubject) : base(
        navigationService, popupService, shellViewModelCreatedSubject)
    {
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _solbeLioRewardsService = solbeLioRewardsService;
        _rewardToRedeemSubject = rewardToRedeemSubject;
        _currentOrder = currentOrder;
        _solbeLioRedeemablePointsAssignment = solbeLioRedeemablePointsAssignment;
        _loyaltyProgramsAssignment = loyaltyProgramsAssignment;
        _solbeLioLoyaltyProgramsSubject = solbeLioLoyaltyProgramsSubject;
        _externalBrowserService = externalBrowserService;
        _discountDollarsAssignment = discountDollarsAssignment;
        _disposable = new CompositeDisposable();

        // Only refresh allows concurrent runs, so a second refresh can start while one is still
        // loading; the other commands use the toolkit default and cannot execute again until their
        // current run ends.
        RefreshCommand = new AsyncRelayCommand(OnRefreshCommandAsync, AsyncRelayCommandOptions.AllowConcurrentExecutions);
        LogInCommand = new AsyncRelayCommand(OnLogInCommandAsync);
        OpenRewardCommand = new AsyncRelayCommand<NorratecRewardBase>(OnOpenRewardCommandAsync);
        OrderNowCommand = new AsyncRelayCommand(OnOrderNowCommandAsync);
        OpenRewardsRulesExternalUrlCommand = new AsyncRelayCommand(OnOpenRewardsRulesExternalUrlCommandAsync);
        // Both flags are read once here and do not follow later changes to the settings or to the
        // API info subject.
        ShowPointsAccountBalance = solbeLioInstanceSettings.ShowPointsAccountBalance;
        IsDiscountDollarsEnabled = apiInfoSubject.Value.HasFeature(Feature.DiscountDollars);
        // Runs after _disposable is created, because every subscription is registered with it.
        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        _solbeLioMemberSubject
            .Subscribe(member => Member = member)
            .DisposeWith(_disposable);

        // The false argument here differs from the true passed by refresh; each emitted sequence
        // is copied into a list.
        _solbeLioRewardsService.ObserveActiveRewards(_cancellationToken, false)
            .Subscribe(rewards => Rewards = rewards.ToList())
            .DisposeWith(_disposable);

        _solbeLioLoyaltyProgramsSubject
            .Subscribe(loyaltyPrograms => HasLoyaltyPrograms = !loyaltyPrograms.IsNullOrEmpty())
            .DisposeWith(_disposable);
    }

    private async Task OnRefreshCommandAsync()
    {
        // The three loads start together, each called with true, and are not awaited one by one.
        var tasks = new List<Task>
        {
            _solbeLioRewardsService.GetActiveRewardsAsync(_cancellationToken, true),
            _loyaltyProgramsAssignment.GetLoyaltyProgramsAsync(_cancellationToken, true),
            _solbeLioRedeemablePointsAssignment.GetRedeemablePointsAsync(_cancellationToken, true)
        };

        // Discount dollars are loaded only when the API reported that feature at construction.
        if (IsDiscountDollarsEnabled)
        {
            tasks.Add(_discountDollarsAssignment.GetMemberDiscountDollarsAsync(_cancellationToken, true));
        }

        // Waits for the slowest load before clearing IsRefreshing.
        await Task.WhenAll(tasks);
        IsRefreshing = false;
    }

    private async Task OnLogInCommandAsync()
    {
        await _popupService.ShowPopupAsync<LogInSignUpViewModel, LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.LogIn));
    }

    private async Task OnOpenRewardCommandAsync(NorratecRewardBase reward)
    {
        var popupResult = await _popupService.ShowPopupAsync<RewardViewModel, RewardNavigationModel, RewardPopupResultModel>(new RewardNavigationModel(reward));
        
        // Nothing happens when the popup closes without a redemption.
        if (!popupResult.IsRedeemed)
        {
            return;
        }
        
        // A sale-discount reward needs at least one item in the cart; other reward types may go on
        // with an empty cart.
        if (_currentOrder.Cart.Items.IsEmpty && reward is SolbeLioSaleDiscountReward)
        {
            await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(new ToasterNavigationModel(ToasterState.Error, TextResources.RewardNoItemInCartErrorText));
            
            return;
        }

        // Matches by Id against the cart items that are rewards, so the same reward cannot be
        // added twice.
        if (_currentOrder.Cart.Items.OfType<NorratecRewardBase>().Any(item => item.Id.Equals(reward.Id)))
        {
            await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(new ToasterNavigationModel(ToasterState.Error, TextResources.RewardAlreadyInCartText));

            return;
        }
        
        // The reward is published on the subject before navigating to the order screen.
        _rewardToRedeemSubject.OnNext(reward);
        await _navigationService.NavigateToAsync<OrderViewModel>();
    }

    private async Task OnOrderNowCommandAsync()
    {
        await _navigationService.NavigateToAsync<OrderViewModel>();
    }

    private async Task OnOpenRewardsRulesExternalUrlCommandAsync()
    {
        await _externalBrowserService.OpenAsync(ExternalUrlResourcesBase.RewardsRulesExternalUrl);
    }

    /// <summary>
    /// Repeated calls return early because of _isDisposed; with disposing false nothing is
    /// released, but the object is still marked as disposed.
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
    /// Always passes true, so the subscriptions are released on the first call.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }
}
