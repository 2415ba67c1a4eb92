/*
 * Code-behind for a popup bound to ChangePasswordViewModel whose base is also typed with
 * ChangePasswordResultModel as its result. It names to that base the overlap pair and the
 * safe-area elements, all of which are XAML-named elements assigned by InitializeComponent.
 */
using System.CodeDom.Compiler;
using SolbeLio.Maui.ProfileModule.Components;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.ProfileModule.Popups;

public partial class ChangePasswordPopup : SolbeLioPopup<ChangePasswordViewModel, ChangePasswordResultModel>
{
    /// <summary>
    /// MemberInfoSectionComponent is the container that ConfirmButton, the overlapping element
    /// below, may cover.
    /// </summary>
    protected override View OverlappableContainer => MemberInfoSectionComponent;

    protected override VisualElement OverlappingElement => ConfirmButton;

    protected override View TopElementToApplySafeArea => HeaderView;

    /// <summary>
    /// ConfirmButton serves both as the overlapping element and as the bottom safe-area element.
    /// </summary>
    protected override View BottomElementToApplySafeArea => ConfirmButton;

    public ChangePasswordPopup(ChangePasswordViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }
}
