/*
 * Code-behind for a popup bound to a CartExpiredViewModel; it hands the view model and device
 * service to the base popup and returns ClosePopupButton as the base class's bottom safe-area
 * element.
 */
using NORRATEC.Interfaces;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;

namespace SolbeLio.Maui.CoreModule.Popups;

public partial class CartExpiredPopup : SolbeLioPopup<CartExpiredViewModel>
{
    protected override View BottomElementToApplySafeArea => ClosePopupButton;

    public CartExpiredPopup(CartExpiredViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }
}
