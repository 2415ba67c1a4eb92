using NORRATEC.Interfaces.Xamarin;
using SolbeLio.HomeModule.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FailedOrderDetailsPopup
{
    /// <summary>
    /// Loads the compiled XAML layout; the base popup receives the view model and device service.
    /// </summary>
    public FailedOrderDetailsPopup(FailedOrderDetailsViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService) =>
        InitializeComponent();
}
