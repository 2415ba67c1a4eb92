/*
 * Code-behind for the popup where a promo code is entered, with a SolbeLioPopup base typed with an
 * AddPromoCodeResultModel result. It names no top safe-area element, so that hook keeps whatever
 * the base class provides.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddPromoCodePopup : SolbeLioPopup<AddPromoCodeViewModel, AddPromoCodeResultModel>
{
    protected override View OverlappableContainer => MainContentContainer;
    protected override View? BottomElementToApplySafeArea => AddPromotionButton;
    protected override VisualElement OverlappingElement => AddPromotionButton;

    public AddPromoCodePopup(AddPromoCodeViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }

    protected override void OnAppearingAnimationEnd()
    {
        base.OnAppearingAnimationEnd();
        // This runs after the base handler, so the code entry is focused only once the appearing
        // animation has finished.
        PromoCodeEntry.FocusEntry();
    }
}
