/*
 * Popup typed to UpsellMenuFlowViewModel and returning a MenuFlowUpsellResultModel; the base popup
 * takes the view model and device service, and this class adds only its XAML layout and bottom
 * safe-area element.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups;

public partial class UpsellMenuFlowPopup : SolbeLioPopup<UpsellMenuFlowViewModel,
    MenuFlowUpsellResultModel>
{
    /// <summary>
    /// Names ConfirmButton as the bottom layout the base popup uses for safe-area handling.
    /// </summary>
    protected override Layout BottomElementToApplySafeArea => ConfirmButton;

    public UpsellMenuFlowPopup(UpsellMenuFlowViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // The base constructor runs before this line, so the XAML layout is built after the view
        // model and device service are passed on.
        InitializeComponent();
    }
}
