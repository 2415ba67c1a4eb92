/*
 * Builds a popup page around the toaster view model; on Android it pads the toaster's bottom by
 * the device's bottom safe-area inset.
 */
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.CommonModule.Enums;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui.BaseObjects;

namespace SolbeLio.Maui.CoreModule.Popups;

public partial class ToasterPopup : SwipeToDismissNorratecPopupPage<ToasterViewModel>
{
    protected override bool ShouldBeClosedOnBackButtonPressed => false;

    public ToasterPopup(ToasterViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel)
    {
        // This must run first so that ToasterComponent exists before its Padding is set.
        InitializeComponent();
        if (DeviceInfo.Current.Platform == DevicePlatform.Android)
        {
            var safeAreaInsets = deviceSpecificService.GetSafeAreaInsets();
            // Only the bottom edge gets the inset; the other three edges stay at zero.
            ToasterComponent.Padding = new Thickness(0,0,0,safeAreaInsets.Bottom);
        }
    }
}
