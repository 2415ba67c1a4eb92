/*
 * Code-behind for the popup where an account-charge PIN is set. Unlike the PIN popup, its
 * SolbeLioPopup base takes only a view model type and no result model. It wires named XAML
 * elements into the base's layout hooks and focuses the PIN entry after appearing.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccountChargeSetPinPopup : SolbeLioPopup<AccountChargeSetPinViewModel>
{
    protected override View TopElementToApplySafeArea => HeaderView;
    protected override View? BottomElementToApplySafeArea => ResetPasswordButton;
    /// <summary>
    /// ResetPasswordButton fills both the bottom safe-area role and the overlapping-element role.
    /// </summary>
    protected override VisualElement OverlappingElement => ResetPasswordButton;
    protected override View OverlappableContainer => MainContentContainer;

    public AccountChargeSetPinPopup(AccountChargeSetPinViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }

    protected override void OnAppearingAnimationEnd()
    {
        base.OnAppearingAnimationEnd();

        PinEntry.FocusEntry();
    }
}
