/*
 * Code-behind for the account-charge PIN popup, built on a SolbeLioPopup base typed with its view
 * model and an AccountChargePinResultModel result. Named XAML elements are handed to the base's
 * safe-area and overlap hooks, and the PIN entry gets focus once the appearing animation ends.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccountChargePinPopup : SolbeLioPopup<AccountChargePinViewModel, AccountChargePinResultModel>
{
    protected override View TopElementToApplySafeArea => HeaderView;
    protected override View? BottomElementToApplySafeArea => CanSetPinButton;
    /// <summary>
    /// CanSetPinButton serves both as the bottom safe-area element and as the element that may
    /// overlap MainContentContainer.
    /// </summary>
    protected override VisualElement OverlappingElement => CanSetPinButton;
    protected override View OverlappableContainer => MainContentContainer;

    public AccountChargePinPopup(AccountChargePinViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }

    protected override void OnAppearingAnimationEnd()
    {
        base.OnAppearingAnimationEnd();

        PinEntry.FocusEntry();
    }
}
