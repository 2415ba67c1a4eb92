/*
 * Base for shell tab pages that pads the page bottom by the tab bar height, reported by the device
 * service, each time the page appears.
 */
using NORRATEC.Extensions.Fundamentals;

using NORRATEC.Interfaces.Xamarin;

using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;

using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.BaseObjects
{
    /// <summary>
    /// Class <see cref="SolbeLioTabPage{TViewModel}"/>.
    /// </summary>
    /// <typeparam name="TViewModel">The type of the view model.</typeparam>
    public abstract class SolbeLioTabPage<TViewModel> : NorratecShellPage<TViewModel>
        where TViewModel : class, IShellViewModelBase
    {
        protected readonly IDeviceSpecificServiceXamarin _deviceSpecificService;

        protected SolbeLioTabPage()
        {
            _deviceSpecificService = ServiceProvider.ResolveService<IDeviceSpecificServiceXamarin>();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var tabBarHeight = _deviceSpecificService?.GetTabBarHeight();

            // Left, top and right padding become 0, and the bottom falls back to 0 when the
            // service is null or gives no height.
            Padding = new Thickness(0, 0, 0, tabBarHeight ?? 0);
        }
    }
}
