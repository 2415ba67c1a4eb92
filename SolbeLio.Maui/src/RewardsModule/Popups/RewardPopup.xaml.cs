/*
 * Popup code-behind that hands its injected view model and device service to the base popup, then
 * loads its XAML layout.
 */
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Interfaces;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.RewardsModule.NavigationModels;
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.Maui.RewardsModule.Popups;

public partial class RewardPopup : SolbeLioPopup<RewardViewModel, RewardPopupResultModel>
{
	public RewardPopup(RewardViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
	{
		InitializeComponent();

	}
	
	/// <summary>
	/// Gives the base popup RedeemButton, from the loaded layout, as the bottom element to apply
	/// the safe area to.
	/// </summary>
	protected override View? BottomElementToApplySafeArea => RedeemButton;

}
