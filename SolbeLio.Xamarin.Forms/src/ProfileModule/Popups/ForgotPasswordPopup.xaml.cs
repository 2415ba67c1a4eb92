/*
 * Popup for ForgotPasswordViewModel that hands its base class the XAML header, reset button and
 * content container for the base's safe-area and overlap handling.
 */
using SolbeLio.CoreModule.Resources;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.ProfileModule.ViewModels;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups;

public partial class ForgotPasswordPopup : SolbeLioPopup<ForgotPasswordViewModel>
{
    protected override Layout TopElementToApplySafeArea => HeaderView;

    protected override Layout BottomElementToApplySafeArea => ResetPasswordButton;

    /// <summary>
    /// The same reset button serves as both the bottom safe-area element and the overlapping
    /// element.
    /// </summary>
    protected override VisualElement OverlappingElement => ResetPasswordButton;

    protected override Layout OverlappableContainer => OverlapableContent;

    public ForgotPasswordPopup(ForgotPasswordViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Creates the named XAML elements; the overriding properties return null before this runs.
        InitializeComponent();
    }
}
