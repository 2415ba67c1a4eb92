/*
 * Popup bound to ForgotPasswordViewModel that tells its SolbeLioPopup base which of its views to
 * use for safe-area padding and for overlap handling.
 */
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.ProfileModule.ViewModels;
using Microsoft.Maui.Controls;
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.ProfileModule.Popups;

public partial class ForgotPasswordPopup : SolbeLioPopup<ForgotPasswordViewModel>
{
    protected override View TopElementToApplySafeArea => HeaderView;
    protected override View BottomElementToApplySafeArea => ResetPasswordButton;
    /// <summary>
    /// The reset-password button is both the bottom safe-area element and the element checked
    /// against the overlappable content.
    /// </summary>
    protected override VisualElement OverlappingElement => ResetPasswordButton;
    protected override View OverlappableContainer => OverlapableContent;

    public ForgotPasswordPopup(ForgotPasswordViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel,
        deviceSpecificService)
    {
        InitializeComponent();
    }
}
