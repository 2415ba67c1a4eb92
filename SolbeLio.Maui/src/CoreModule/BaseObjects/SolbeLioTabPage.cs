/*
 * Base for shell tab pages. It hides the shell navigation bar and turns off the iOS safe area.
 * Each time the page appears, its bottom is padded by the tab bar height so content is not drawn
 * under the tab bar.
 */
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using MITAREL.DependencyInjection.Abstractions;
using Page = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;

namespace SolbeLio.Maui.CoreModule.BaseObjects;

public abstract class SolbeLioTabPage<TViewModel> : NorratecShellPage<TViewModel>
    where TViewModel : class, IShellViewModelBase
{
    protected readonly IDeviceSpecificService _deviceSpecificService;

    protected SolbeLioTabPage()
    {
        Shell.SetNavBarIsVisible(this, false);
        On<iOS>().SetUseSafeArea(false);
        // Resolved from the static service provider because this constructor takes no arguments.
        _deviceSpecificService = MitarelServiceProvider.Get<IDeviceSpecificService>();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        var padding = _deviceSpecificService?.GetTabBarHeight();
        // A missing service or a null height gives zero padding. Re-reading on every appearance
        // picks up any change in tab bar height.
        Padding = new Thickness(0, 0, 0, padding ?? 0);
    }
}
