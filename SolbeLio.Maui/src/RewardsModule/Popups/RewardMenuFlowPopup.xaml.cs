/*
 * A popup that hands RewardMenuFlowViewModel and the device service to its SolbeLioPopup base,
 * typed to produce a MenuFlowResultModel.
 */
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.RewardsModule.ViewModels;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui.Models;
namespace SolbeLio.Maui.RewardsModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]       
public partial class RewardMenuFlowPopup : SolbeLioPopup<RewardMenuFlowViewModel, MenuFlowResultModel>
{
    /// <summary>
    /// Gives the base class BottomButton as the view for its bottom safe-area handling.
    /// </summary>
    protected override Microsoft.Maui.Controls.View BottomElementToApplySafeArea => BottomButton;
    public RewardMenuFlowPopup(RewardMenuFlowViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        // Builds the compiled XAML content, which assigns named elements such as BottomButton.
        InitializeComponent();
    }
}
