/*
 * Shows a popup backed by ForceUpdateViewModel that the back button cannot dismiss, with its
 * layout loaded from XAML after the base popup receives the view model and device service.
 */
using NORRATEC.Interfaces.Xamarin;
using Rg.Plugins.Popup.Pages;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Colors = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;
using Styles = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;
 
namespace SolbeLio.Xamarin.Forms.CoreModule.Popups
{
    public partial class ForceUpdatePopup : SolbeLioPopup<ForceUpdateViewModel>
    {
        /// <summary>
        /// Returning false keeps the popup open when the back button is pressed.
        /// </summary>
        protected override bool ShouldBeClosedOnBackButtonPressed => false;
 
        public ForceUpdatePopup(ForceUpdateViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) :
            base(viewModel, deviceSpecificService)
        {
            // Builds the XAML-declared layout, which runs only after the base constructor has
            // finished.
            InitializeComponent();
        }
    }
}
