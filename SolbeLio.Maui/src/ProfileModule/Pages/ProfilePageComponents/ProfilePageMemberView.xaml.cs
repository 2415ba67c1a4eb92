/*
 * Loads the view's XAML and, on iOS only, adds the device's top safe-area inset to the header's
 * top padding.
 */
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.ProfileModule.Components;

using SolbeLio.CoreModule.Models;

using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using SolbeLio.ProfileModule.ViewModels;
using MITAREL.DependencyInjection.Abstractions;
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.ProfileModule.Pages.ProfilePageComponents;

public partial class ProfilePageMemberView : ContentView
{
    public ProfilePageMemberView()
    {
        // HeaderView is created here, so this must run before the padding is set below.
        InitializeComponent();
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            var insets = MitarelServiceProvider.Get<IDeviceSpecificService>().GetSafeAreaInsets();

            // Only the top inset is applied; other platforms keep the header's default padding.
            HeaderView.AdditionalTopPadding = insets.Top;
        }
    }
}
