/*
 * Code-behind for the account settings popup, built on the generic popup base with an
 * AccountSettingsViewModel. It passes the view model and device service to the base and names the
 * header as the top layout and the main grid as the bottom layout for safe-area handling.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORRATEC.Interfaces.Xamarin;

using SolbeLio.ProfileModule.ViewModels;
using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;
using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;

using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.ProfileModule.Components;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Resources.Fonts;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    public partial class AccountSettingsPopup : SolbeLioPopup<AccountSettingsViewModel>
    {
        protected override Layout TopElementToApplySafeArea => HeaderView;

        protected override Layout BottomElementToApplySafeArea => MainGrid;

        public AccountSettingsPopup(AccountSettingsViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            // Loads the XAML and assigns the named elements HeaderView and MainGrid, which both
            // overrides above return.
            InitializeComponent();
        }
    }
}
