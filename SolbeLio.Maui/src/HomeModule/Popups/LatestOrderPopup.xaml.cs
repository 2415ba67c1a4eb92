/*
 * Code-behind for a popup that works with a LatestOrderViewModel and produces a
 * LatestOrderResultModel; it builds the XAML layout and, on Android only, adds the bottom
 * safe-area inset as extra padding below the order details.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using SolbeLio.HomeModule.Services;
using Microsoft.Maui.Layouts;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.PastOrders;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Helpers;

#nullable disable

namespace SolbeLio.Maui.HomeModule.Popups;

public sealed partial class LatestOrderPopup : SolbeLioPopup<LatestOrderViewModel, LatestOrderResultModel>
{
    protected override View TopElementToApplySafeArea => HeaderView;

    public LatestOrderPopup(LatestOrderViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // This must run before the next lines, since OrderDetailsView is only set once the XAML
        // has loaded.
        InitializeComponent();
        if (DeviceInfo.Current.Platform == DevicePlatform.Android)
        {
            // On other platforms AdditionalBottomPadding keeps its default value.
            OrderDetailsView.AdditionalBottomPadding = _safeArea.Bottom;
        }
    }
}
