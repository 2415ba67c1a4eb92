using NORRATEC.Interfaces;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Offers;
namespace SolbeLio.Maui.HomeModule.Popups;

/// <summary>
/// Popup window for showing all available promotions
/// </summary>
public partial class AllPromotionsPopup : SolbeLioPopup<AllPromotionsViewModel, PromotionResultModel>
{
	/// <summary>
	/// Gets the top element to be applied safe areas
	/// </summary>
	protected override View TopElementToApplySafeArea => HeaderBorderView;

	/// <summary>
	/// Gets the bottom element to be applied safe areas
	/// </summary>
	protected override View BottomElementToApplySafeArea => PromotionsRefreshView;

	/// <summary>
	/// Promotions popup
	/// </summary>
	/// <param name="viewModel">The view model</param>
	/// <param name="deviceSpecificService">The device specific service</param>
	public AllPromotionsPopup(AllPromotionsViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
	{
		// Builds the XAML tree, which creates HeaderBorderView and PromotionsRefreshView. The
		// safe-area overrides return these fields, so they are null until this call runs. Each
		// tile's command binds through x:Reference to this popup's ViewModel and receives its own
		// promotion as the parameter.
		InitializeComponent();
	}
}
