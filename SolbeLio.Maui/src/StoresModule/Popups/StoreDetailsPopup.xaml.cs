/*
 * Hosts the compiled XAML store details layout in a SolbeLioPopup typed by its view model and
 * result model, and names the header and the order button as its top and bottom safe-area views.
 */
using NORRATEC.Interfaces;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.StoresModule.NavigationModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.StoresModule.Popups;

/// <summary>
/// The popup view showing the details of a store.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StoreDetailsPopup : SolbeLioPopup<StoreDetailsViewModel, StoreDetailsResultModel>
{
    protected override View TopElementToApplySafeArea => HeaderView;

    protected override View BottomElementToApplySafeArea => OrderHereButton;

    public StoreDetailsPopup(
        StoreDetailsViewModel viewModel,
        IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Builds the XAML tree; HeaderView and OrderHereButton stay null until this call returns.
        this.InitializeComponent();
    }
}
