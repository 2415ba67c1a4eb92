using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using SolbeLio.Maui.CoreModule.Modules.IContainers;
using SolbeLio.Maui.RewardsModule.Popups;
using SolbeLio.RewardsModule.Assignments;
using SolbeLio.RewardsModule.Interfaces;
using SolbeLio.RewardsModule.Services;
using SolbeLio.RewardsModule.Subjects;
using SolbeLio.RewardsModule.ViewModels;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace SolbeLio.Maui.CoreModule.Modules;

/// <summary>
/// Provides a module for registering rewards related dependency injection configurations for the SolbeLio application.
/// </summary>
[Register(typeof(SolbeLioRewardsModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
[Register(typeof(SolbeLioRewardsSubject), Scope.SingleInstance)]
[Register(typeof(SolbeLioRewardsAssignment))]
[Register(typeof(SolbeLioRewardsService), typeof(ISolbeLioRewardsService))]
[Register(typeof(RewardsViewModel))]
[Register(typeof(RewardPopup))]
[Register(typeof(RewardMenuFlowPopup))]
[Register(typeof(ActivateVoucherPopup))]
[Register(typeof(RewardViewModel))]
[Register(typeof(RewardMenuFlowViewModel))]
[Register(typeof(ActivateVoucherViewModel))]
public class SolbeLioRewardsModule : MicrosoftDIConfigurator<ISolbeLioRewardsContainer>
{
    /// <summary>
    /// Registers the necessary services and dependencies with the microsoft DI container for the SolbeLio application.
    /// </summary>
    public override void RegisterServices(IServiceCollection services, ISolbeLioRewardsContainer container)
    {
        // The subject is a singleton in both the container attribute and this registration, so
        // every view model and service shares one instance of the rewards data; making either side
        // transient would split that state.
        services.AddSingletonServiceUsingContainer<SolbeLioRewardsSubject>(container);
        services.AddTransientServiceUsingContainer<SolbeLioRewardsAssignment>(container);
        // Consumers must ask for the interface, because the concrete rewards service is registered
        // only under ISolbeLioRewardsService.
        services.AddTransientServiceUsingContainer<ISolbeLioRewardsService>(container);
        // View models and popups stay transient so each screen gets its own instance while still
        // reading the one shared subject.
        services.AddTransientServiceUsingContainer<RewardsViewModel>(container);
        services.AddTransientServiceUsingContainer<RewardPopup>(container);
        services.AddTransientServiceUsingContainer<RewardMenuFlowPopup>(container);
        services.AddTransientServiceUsingContainer<ActivateVoucherPopup>(container);
        services.AddTransientServiceUsingContainer<RewardViewModel>(container);
        services.AddTransientServiceUsingContainer<RewardMenuFlowViewModel>(container);
        services.AddTransientServiceUsingContainer<ActivateVoucherViewModel>(container);
    }
}
