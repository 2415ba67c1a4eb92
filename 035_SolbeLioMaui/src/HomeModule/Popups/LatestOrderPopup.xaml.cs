using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces.Common;
using SolbeLio.CoreModule.SpecializedServices.Maui;
using SolbeLio.HomeModule.Services;
using SolbeLio.HomeModule.Views;
using Microsoft.Maui.Layouts;
using CoreResources = SolbeLio.CoreModule.Resources.Strings;
using SolbeLio.CoreModule.BusinessLogic.Business;
using SolbeLio.CoreModule.Components.Actions;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.PastOrders;
using SolbeLio.Maui.CoreModule.Controls;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Converters.GeneralConverters;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Helpers;
using SolbeLio.Maui.CoreModule.Infrastructure;

#nullable disable

namespace SolbeLio.Maui.HomeModule.Popups;

public sealed partial class LatestOrderPopup : SolbeLioPopup<LatestOrderViewModel, LatestOrderResultModel>
{
    /// <summary>
    /// Gives the header border to the base popup as the element that takes the top safe-area inset,
    /// so the close button clears the status bar or notch.
    /// </summary>
    protected override View TopElementToApplySafeArea => HeaderView;

    public LatestOrderPopup(LatestOrderViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Must run first: OrderDetailsView is null until the XAML is loaded.
        InitializeComponent();
        if (DeviceInfo.Current.Platform == DevicePlatform.Android)
        {
            // Only on Android, the bottom inset is added as extra padding inside the order
            // details, so the email and order-again buttons are not covered by the system bar.
            OrderDetailsView.AdditionalBottomPadding = _safeArea.Bottom;
        }
    }
}
