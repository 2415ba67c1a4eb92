/*
 * A popup bound to a MyPermissionViewModel that loads its XAML layout and gives its base class
 * HeaderView as the top layout and MainGrid as the bottom layout.
 */
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.ProfileModule.ViewModels;
namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    public partial class MyPermissionsPopup
        : SolbeLioPopup<MyPermissionViewModel>
    {
        public MyPermissionsPopup(
            MyPermissionViewModel viewModel
            , IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService)
        {
            // Creates the XAML-declared elements, including HeaderView and MainGrid, which the
            // overrides below return; until this runs, those fields are null.
            this.InitializeComponent();
        }
        protected override global::Xamarin.Forms.Layout TopElementToApplySafeArea
            => HeaderView;

        protected override global::Xamarin.Forms.Layout BottomElementToApplySafeArea
            => MainGrid;
    }
}
