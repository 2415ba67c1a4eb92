/*
 * Popup hosting the menu flow view model and producing a MenuFlowResultModel; it tells the view
 * model when it is fully shown.
 */
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.OrderingModule.Popups;

public partial class MenuFlowPopup : SolbeLioPopup<MenuFlowViewModel, MenuFlowResultModel>
{
	protected override View BottomElementToApplySafeArea => BottomButton;

    public MenuFlowPopup(MenuFlowViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
	}

    protected override async Task OnAppearingAnimationEndAsync()
    {
        await base.OnAppearingAnimationEndAsync();

        // Emitted only after the base appearing animation completes, so subscribers react to a
        // fully visible popup.
        ViewModel.PopupShownSubject.OnNext(true);
    }
}
