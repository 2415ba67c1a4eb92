/*
 * Code-behind for a popup bound to a cart-expired view model. It hands both dependencies to the
 * base popup class and then builds the XAML.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Popups;

public partial class CartExpiredPopup : SolbeLioPopup<CartExpiredViewModel>
{
    public CartExpiredPopup(
        CartExpiredViewModel viewModel,
        IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Marks the close button as the bottom layout that receives safe-area handling.
    /// </summary>
    protected override Layout BottomElementToApplySafeArea => ClosePopupButton;
}
