/*
 * Builds a popup bound to a NutritionalInformationViewModel, loading its XAML layout and telling
 * the base popup which elements to pad for the device's safe areas.
 */
using NORRATEC.Interfaces;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Toolbox;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Label = Microsoft.Maui.Controls.Label;

namespace SolbeLio.Maui.ProfileModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NutritionalInformationPopup
        : SolbeLioPopup<NutritionalInformationViewModel>
    {
        public NutritionalInformationPopup(
            NutritionalInformationViewModel viewModel,
            IDeviceSpecificService deviceSpecificService)
            : base(
                viewModel,
                deviceSpecificService)
        {
            // HeaderView and UpdateNutritionalPreferencesButton are named XAML elements assigned
            // by this call, so the two overrides below return null until it has run.
            InitializeComponent();
        }

        protected override View TopElementToApplySafeArea => HeaderView;

        protected override View BottomElementToApplySafeArea => UpdateNutritionalPreferencesButton;
    }
}
