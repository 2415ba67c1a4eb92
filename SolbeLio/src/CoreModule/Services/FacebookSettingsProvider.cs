/*
 * Finds the Facebook entry in the app settings' social media list and returns its Id wrapped in
 * FacebookSettings; any exception from loading or searching is logged and turned into null.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Services;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Services;

public class FacebookSettingsProvider(
    ISolbeLioAppSettingsService solbeLioAppSettingsService,
    IMitarelLogger logger)
    : IFacebookSettingsProvider
{
    public async Task<FacebookSettings?> GetSettingsAsync(CancellationToken cancellationToken)
    {
        try
        {
            var appSettings = await solbeLioAppSettingsService.GetAppSettingsAsync(cancellationToken, false);
            // Takes the first Facebook entry if there are several; null app settings give a null
            // setting, so the method returns null.
            var setting = appSettings?.SocialMediaSettings.FirstOrDefault(setting =>
                setting.SocialMediaType == ApiService.DTO.Enums.SocialMediaType.Facebook);

            return setting is null ? null : new FacebookSettings(setting.Id);
        }
        catch (Exception exception)
        {
            logger.Error(exception);

            return null;
        }
    }
}
