/*
 * Wires a voucher-activation popup to its view model. It points the base popup's overlap and
 * safe-area hooks at the activate button and main container, and focuses the promo code entry once
 * the appearing animation finishes.
 */
using NORRATEC.Interfaces;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Components.Inputs;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.Maui.RewardsModule.Popups;

public partial class ActivateVoucherPopup : SolbeLioPopup<ActivateVoucherViewModel>
{
    protected override View OverlappableContainer => MainContentContainer;

    protected override View BottomElementToApplySafeArea => ActivateButton;

    protected override VisualElement OverlappingElement => ActivateButton;

    public ActivateVoucherPopup(ActivateVoucherViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }

    protected override void OnAppearingAnimationEnd()
    {
        base.OnAppearingAnimationEnd();

        // Runs after the base handler, so focus is requested only after the popup has finished
        // animating in.
        PromoCodeEntry.FocusEntry();
    }
}
