/*
 * Code-behind for the forgot-PIN popup of account charge. It builds the XAML content and tells the
 * base popup which named elements receive safe-area padding and which element may overlap the main
 * content.
 */
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using NORRATEC.Interfaces;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Popups;

public partial class AccountChargeForgotPinPopup : SolbeLioPopup<AccountChargeForgotPinViewModel, AccountChargeForgotPinResultModel>
{
    protected override View? TopElementToApplySafeArea => HeaderView;
    /// <summary>
    /// The reset button serves both as the bottom safe-area element and as the element overlapping
    /// MainContentContainer.
    /// </summary>
    protected override View? BottomElementToApplySafeArea => ResetPinButton;
    protected override VisualElement? OverlappingElement => ResetPinButton;
    protected override View? OverlappableContainer => MainContentContainer;
    
    public AccountChargeForgotPinPopup(AccountChargeForgotPinViewModel viewModel, 
        IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }
}
