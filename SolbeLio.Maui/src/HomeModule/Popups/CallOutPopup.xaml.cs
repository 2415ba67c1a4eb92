/*
 * Code-behind for a popup that shows a CallOutViewModel and produces a CallOutResultModel. It only
 * builds its XAML and hands BottomButton to the base class as its bottom safe-area element.
 */
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.HomeModule.Popups;

public partial class CallOutPopup
    : SolbeLioPopup<CallOutViewModel, CallOutResultModel>
{
    /// <summary>
    /// BottomButton comes from InitializeComponent, so this getter is null until the constructor
    /// body has run.
    /// </summary>
    protected override View BottomElementToApplySafeArea => BottomButton;

    public CallOutPopup(
        CallOutViewModel viewModel,
        IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }
}
