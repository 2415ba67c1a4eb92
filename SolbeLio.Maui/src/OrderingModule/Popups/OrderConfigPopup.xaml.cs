/*
 * Order configuration popup that passes its view model and device service to SolbeLioPopup, typed
 * with OrderConfigResultModel.
 */
using NORRATEC.Interfaces;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups;

public partial class OrderConfigPopup : SolbeLioPopup<OrderConfigViewModel, OrderConfigResultModel>
{
    #region Properties

    /// <summary>
    /// Hands the XAML-declared MainButton to the base as the bottom view for safe-area handling.
    /// </summary>
    protected override View BottomElementToApplySafeArea =>
        MainButton;

    public override bool ShouldReusePopup { get; } = true;

    #endregion

    #region Constructor

    public OrderConfigPopup(OrderConfigViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Builds the XAML elements, MainButton included, only after the base constructor has run.
        InitializeComponent();
    }

    #endregion
}
