/*
 * Specializes the shared internet connection helper so that a lost connection is reported to the
 * user as an error toast carrying the localized no-connection text; the device and async helpers
 * go straight to the base class.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Common.Implementations;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Helpers;

public class CheckInternetConnectionHelper : MitarelInternetConnectionHelper
{
    private readonly INotificationToasterManager _notificationToasterManager;

    public CheckInternetConnectionHelper(
        IDeviceHelper deviceHelper,
        INotificationToasterManager notificationToasterManager,
        IAsyncHelper asyncHelper)
        : base(deviceHelper, asyncHelper) =>
        _notificationToasterManager = notificationToasterManager;

    /// <summary>
    /// Override of the base class hook; it only shows the toast and does not retry or change any
    /// state.
    /// </summary>
    protected override async Task OnLackOfInternetAsync() => await _notificationToasterManager.ShowNotificationAsync(
        ToasterState.Error,
        TextResources.NoConnectionDescriptionText);
}
