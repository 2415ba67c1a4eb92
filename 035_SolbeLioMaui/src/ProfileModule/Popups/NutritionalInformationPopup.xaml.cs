using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Label = Xamarin.Forms.Label;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NutritionalInformationPopup
        : SolbeLioPopup<NutritionalInformationViewModel>
    {
        public NutritionalInformationPopup(
            NutritionalInformationViewModel viewModel,
            IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(
                viewModel,
                deviceSpecificService)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The popup's base class applies the top safe-area inset to this header, so the close icon
        /// stays clear of the status bar or notch.
        /// </summary>
        protected override Layout TopElementToApplySafeArea => HeaderView;

        /// <summary>
        /// The bottom inset goes on the update button, which sits in the last grid row.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => UpdateNutritionalPreferencesButton;
    }
}
