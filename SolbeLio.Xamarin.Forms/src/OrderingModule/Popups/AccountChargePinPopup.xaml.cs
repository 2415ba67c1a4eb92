/*
 * Popup that hands its base class the header, the button and the content container for safe-area
 * and overlap handling, then focuses the PIN entry once it has appeared.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups;

public partial class AccountChargePinPopup
    : SolbeLioPopup<AccountChargePinViewModel, AccountChargePinResultModel>
{
    public AccountChargePinPopup(AccountChargePinViewModel viewModel,
        IDeviceSpecificServiceXamarin deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Fills the XAML-named elements that the overrides below return.
        InitializeComponent();
    }

    protected override Layout TopElementToApplySafeArea => HeaderView;

    protected override Layout BottomElementToApplySafeArea => CanSetPinButton;

    /// <summary>
    /// The same button serves as bottom safe-area element and as the element overlapping the main
    /// container.
    /// </summary>
    protected override VisualElement OverlappingElement => CanSetPinButton;

    protected override Layout OverlappableContainer => MainContentContainer;

    protected override void OnAppearingAnimationEnd()
    {
        base.OnAppearingAnimationEnd();

        // Focus is requested only after the base animation-end handling has run.
        PinEntry.FocusEntry();
    }
}
