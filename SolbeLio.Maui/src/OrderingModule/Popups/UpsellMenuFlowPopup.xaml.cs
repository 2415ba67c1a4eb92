/*
 * Code-behind for a popup typed by an upsell view model and result model, whose constructor passes
 * both services to the base before loading XAML.
 */
using NORRATEC.Interfaces;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups;

public partial class UpsellMenuFlowPopup : SolbeLioPopup<UpsellMenuFlowViewModel, MenuFlowUpsellResultModel>
{
	/// <summary>
	/// Supplies ConfirmButton as the base class's bottom safe-area element.
	/// </summary>
	protected override View BottomElementToApplySafeArea => ConfirmButton;

    public UpsellMenuFlowPopup(UpsellMenuFlowViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
	{
		InitializeComponent();
	}
}
