/*
 * Registers the rewards screens, the rewards service and the rewards state with StrongInject.
 */
using StrongInject;
using SolbeLio.RewardsModule.Subjects;
using SolbeLio.RewardsModule.Interfaces;
using SolbeLio.RewardsModule.ViewModels;
using SolbeLio.Xamarin.Forms.RewardsModule.Popups;
using SolbeLio.RewardsModule.Assignments;
using SolbeLio.RewardsModule.Services;

namespace SolbeLio.Xamarin.Forms.CoreModule.Modules
{
    /// <summary>
    /// Both rewards subjects are single instances, so every view model and assignment that receives
    /// one shares the same object. The service is reachable only through ISolbeLioRewardsService,
    /// and the popups and view models are created anew for each resolution.
    /// </summary>
    [Register(typeof(SolbeLioRewardsSubject), Scope.SingleInstance)]
    [Register(typeof(RewardToRedeemSubject), Scope.SingleInstance)]
    [Register(typeof(SolbeLioRewardsAssignment))]
    [Register(typeof(SolbeLioRewardsService), typeof(ISolbeLioRewardsService))]
    [Register(typeof(RewardsViewModel))]
    [Register(typeof(RewardPopup))]
    [Register(typeof(RewardProductPopup))]
    [Register(typeof(RewardMenuFlowPopup))]
    [Register(typeof(RewardViewModel))]
    [Register(typeof(RewardProductViewModel))]
    [Register(typeof(RewardMenuFlowViewModel))]
    public class SolbeLioRewardsModule
    {
    }
}
