/*
 * Popup that shows account details through AccountDetailsViewModel and yields an
 * AccountDetailsResult; its layout comes from compiled XAML, and its header and confirm button are
 * handed to the base popup for safe-area placement.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.CoreModule.Validators;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Components.BaseComponents;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Inputs;
using SolbeLio.Xamarin.Forms.ProfileModule.Components;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using ApiService.Core.Authentication.Enums;
using SolbeLio.Xamarin.Forms.CoreModule.Resources.Fonts;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountDetailsPopup : SolbeLioPopup<AccountDetailsViewModel, AccountDetailsResult>
    {
        /// <summary>
        /// Returns the XAML-named header, which stays null until InitializeComponent has run.
        /// </summary>
        protected override Layout TopElementToApplySafeArea => HeaderView;

        protected override Layout BottomElementToApplySafeArea => ConfirmButton;

        /// <summary>
        /// The base constructor runs before this body, so named XAML elements are still unset while
        /// it executes.
        /// </summary>
        public AccountDetailsPopup(AccountDetailsViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();
        }
    }
}
