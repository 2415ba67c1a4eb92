using NORRATEC.Interfaces.Xamarin;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.StoresModule.NavigationModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.StoresModule.Popups;

/// <summary>
/// The popup view showing the details of a store.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StoreDetailsPopup : SolbeLioPopup<StoreDetailsViewModel, StoreDetailsResultModel>
{
    /// <summary>
    /// The header is the top row, so its inset keeps the close button and logo clear of the status
    /// bar or notch.
    /// </summary>
    protected override Layout TopElementToApplySafeArea => HeaderView;

    /// <summary>
    /// The order button is the bottom row, so its inset lifts it above the home indicator.
    /// </summary>
    protected override Layout BottomElementToApplySafeArea => OrderHereButton;

    public StoreDetailsPopup(
        StoreDetailsViewModel viewModel,
        IDeviceSpecificServiceXamarin deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        this.InitializeComponent();
    }
}
