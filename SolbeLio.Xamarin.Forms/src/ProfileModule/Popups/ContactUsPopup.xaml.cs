/*
 * Code-behind for a contact popup bound to a ContactUsViewModel: the constructor passes the view
 * model and device service to the generic base, then builds the XAML tree, and the overrides tell
 * the base which header and send button get the top and bottom safe-area insets.
 */
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPopup : SolbeLioPopup<ContactUsViewModel>
    {
        public string ReasonsItemToDisplayBindingPath { get; } = "Reason";

        public string LocationsItemToDisplayBindingPath { get; } = "FriendlyName";

        protected override Layout TopElementToApplySafeArea => HeaderView;

        protected override Layout BottomElementToApplySafeArea => SendFormButton;

        public ContactUsPopup(ContactUsViewModel usViewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(usViewModel, deviceSpecificService)
        {
            // HeaderView and SendFormButton are XAML-named fields, so they stay null until this
            // call assigns them.
            InitializeComponent();        
        }
    }
}
