/*
 * A compiled-XAML popup for a StoresViewModel that hands construction to its generic popup base
 * and names the header and main grid as its top and bottom safe-area layouts.
 */
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.StoresModule.ViewModels;
using NORRATEC.Interfaces.Xamarin;
using Xamarin.Forms;
using SolbeLio.StoresModule.NavigationModels;

namespace SolbeLio.Xamarin.Forms.StoresModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StoresPopup : SolbeLioPopup<StoresViewModel, StoresPopupResultModel>
    {
        protected override Layout TopElementToApplySafeArea => HeaderView;
        protected override Layout BottomElementToApplySafeArea => MainContentGrid;

        public StoresPopup(StoresViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService)
        {
            // Creates HeaderView and MainContentGrid from the XAML, so both safe-area properties
            // return null until this runs after the base constructor.
            this.InitializeComponent();
        }
    }
}
