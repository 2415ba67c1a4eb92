/*
 * Hosts the account details view model as a popup yielding an AccountDetailsResult, and hands
 * named XAML elements to the base class's safe-area and overlap hooks.
 */
using NORRATEC.Interfaces;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.ViewModels;

namespace SolbeLio.Maui.ProfileModule.Popups;

public partial class AccountDetailsPopup : SolbeLioPopup<AccountDetailsViewModel, AccountDetailsResult>
{
    public AccountDetailsPopup(AccountDetailsViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Creates HeaderView, ConfirmButton and ScrollViewContent from the XAML, so the overrides
        // below return null until this has run.
        InitializeComponent();
    }

    protected override View? TopElementToApplySafeArea => HeaderView;

    protected override View? BottomElementToApplySafeArea => ConfirmButton;

    protected override View? OverlappableContainer => ScrollViewContent;

    /// <summary>
    /// ConfirmButton also serves as the bottom safe-area element.
    /// </summary>
    protected override VisualElement? OverlappingElement => ConfirmButton;
}
