/*
 * Code-behind for a popup page built from compiled XAML, typed by its base class with a
 * checkout-as-guest view model and a checkout-as-guest result type.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.BaseObjects;
using SolbeLio.CoreModule.Enums;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CheckoutAsGuestPopup : SolbeLioSwipeToDismissPopupPage<CheckoutAsGuestPopupViewModel, CheckoutAsGuestPopupResult>
{
    /// <summary>
    /// Hands the view model and device service straight to the base page, which stores and uses
    /// them.
    /// </summary>
    public CheckoutAsGuestPopup(CheckoutAsGuestPopupViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        // Builds the visual tree from the compiled XAML; without this call the page's named
        // elements stay null.
        InitializeComponent();
    }
}
