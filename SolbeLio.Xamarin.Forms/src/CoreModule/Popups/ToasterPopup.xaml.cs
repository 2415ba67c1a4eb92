/*
 * Builds the toaster popup over its view model and, on Android only, pads the toaster component's
 * bottom by the device's bottom safe-area inset.
 */
using NORRATEC.Mvvm.Xamarin.BaseObjects;
using SolbeLio.CoreModule.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.Xamarin.Forms.CommonModule.Components;

namespace SolbeLio.Xamarin.Forms.CoreModule.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ToasterPopup : SwipeToDismissNorratecPopupPage<ToasterViewModel>
	{
        protected override bool ShouldBeClosedOnBackButtonPressed => false;

        public ToasterPopup(ToasterViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel)
        {
            // Must run before the padding step, because it loads the XAML that creates
            // ToasterComponent.
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
            {
                var inserts = deviceSpecificService.GetSafeAreaInsets();
                // Only the bottom edge is padded; left, top and right stay zero.
                ToasterComponent.Padding = new Thickness(0, 0, 0, inserts.Bottom);
            }
        }
    }
}
