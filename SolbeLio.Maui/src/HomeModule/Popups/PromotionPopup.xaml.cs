/*
 * Code-behind for a popup pairing PromotionViewModel with a PromotionResultModel result; the base
 * gets the view model and device service before the XAML elements are built.
 */
using NORRATEC.Interfaces;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;

namespace SolbeLio.Maui.HomeModule.Popups;

public partial class PromotionPopup : SolbeLioPopup<PromotionViewModel, PromotionResultModel>
{
    /// <summary>
    /// BottomButton is a XAML-named element, assigned only once InitializeComponent runs.
    /// </summary>
    protected override View BottomElementToApplySafeArea => this.BottomButton;

    public PromotionPopup(PromotionViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        this.InitializeComponent();
    }
}
