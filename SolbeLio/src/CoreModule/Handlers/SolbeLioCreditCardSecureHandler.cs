/*
 * Opens the given URL in an in-app browser popup, handing it the success and error callback URLs
 * from app settings as redirect targets. Settings are loaded first, so the popup does not open if
 * that load throws. An exception from either step is logged and not rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Handlers;

public class SolbeLioCreditCardSecureHandler : ICreditCardSecureHandler
{
    private readonly IMitarelLogger _logger;
    private readonly ISolbeLioAppSettingsService _settingsService;
    private readonly IPopupService _popupService;

    public SolbeLioCreditCardSecureHandler(
        IMitarelLogger logger,
        ISolbeLioAppSettingsService settingsService,
        IPopupService popupService)
    {
        _logger = logger;
        _settingsService = settingsService;
        _popupService = popupService;
    }
    /// <summary>
    /// The cancellation token reaches only the settings call; the popup is shown without it.
    /// </summary>
    public async Task HandleAsync(string url, CancellationToken cancellationToken)
    {
        try
        {
            var appSettings = await _settingsService.GetAppSettingsAsync(cancellationToken, false);

            // The redirect list holds exactly these two callback URLs, in this order.
            var urlRedirects = new List<string>
            {
                appSettings.WindcaveSuccessCallbackUrl,
                appSettings.WindcaveErrorCallbackUrl,
            };

            await _popupService.ShowPopupAsync<InternalBrowserViewModel, InternalBrowserNavigationModel>(
                new InternalBrowserNavigationModel(url, string.Empty, urlRedirects));
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
    }
}
