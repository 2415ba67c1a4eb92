using StrongInject;
using SolbeLio.Maui.RewardsModule.Popups;
using SolbeLio.RewardsModule.Assignments;
using SolbeLio.RewardsModule.Interfaces;
using SolbeLio.RewardsModule.Services;
using SolbeLio.RewardsModule.Subjects;
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.Maui.CoreModule.Modules.IContainers;

/// <summary>
/// What a container that imports SolbeLioRewardsModule must build: every service the module hands on to
/// Microsoft DI in its RegisterServices.
/// </summary>
public interface ISolbeLioRewardsContainer :
    IContainer<SolbeLioRewardsSubject>,
    IContainer<SolbeLioRewardsAssignment>,
    IContainer<ISolbeLioRewardsService>,
    IContainer<RewardsViewModel>,
    IContainer<RewardPopup>,
    IContainer<RewardMenuFlowPopup>,
    IContainer<ActivateVoucherPopup>,
    IContainer<RewardViewModel>,
    IContainer<RewardMenuFlowViewModel>,
    IContainer<ActivateVoucherViewModel>
{
}
