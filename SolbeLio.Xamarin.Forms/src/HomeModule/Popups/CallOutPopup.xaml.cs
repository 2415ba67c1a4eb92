/*
 * Popup typed on CallOutViewModel and CallOutResultModel whose behaviour comes from the
 * SolbeLioPopup base; this class only loads its XAML and names its bottom element.
 */
using CommunityToolkit.Mvvm.Messaging;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.HomeModule.NavigationModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CallOutPopup : SolbeLioPopup<CallOutViewModel, CallOutResultModel>
    {
        /// <summary>
        /// Reports BottomButton, declared in the XAML, as the layout the base class treats as its
        /// bottom safe-area element.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => BottomButton;

        public CallOutPopup(CallOutViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(
            viewModel, deviceSpecificService)
        {
            // Builds the compiled XAML tree, which assigns BottomButton used by the property
            // above.
            InitializeComponent();
        }
    }
}
