/*
 * Popup typed to FailedOrderDetailsViewModel that passes its dependencies to the SolbeLioPopup
 * base, then builds its layout from the build-time compiled XAML.
 */
using NORRATEC.Interfaces;
using SolbeLio.HomeModule.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.Maui.CoreModule.BaseObjects;

namespace SolbeLio.Maui.HomeModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FailedOrderDetailsPopup : SolbeLioPopup<FailedOrderDetailsViewModel>
{
    /// <summary>
    /// The base constructor runs before InitializeComponent, so XAML-declared controls do not exist
    /// until the base setup has finished.
    /// </summary>
    public FailedOrderDetailsPopup(FailedOrderDetailsViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService) =>
        InitializeComponent();
}
