/*
 * Adds the member's wallet pass by opening the address returned by the member service's Google
 * Wallet pass call. The response string, with any surrounding quotes removed, must parse as an
 * absolute URI, and the system launcher then opens it. The feature is always reported as available
 * here. Any exception is logged and reported as an Error result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace NORRATEC.Services.Maui;

public class PlatformWalletPassService : IPlatformWalletPassService
{
    private readonly IMitarelLogger _logger;
    private readonly IMemberService _memberService;
    /// <summary>
    /// Set to true in the constructor and never changed afterwards.
    /// </summary>
    private readonly bool _isWalletPassFeatureAvailable;

    public PlatformWalletPassService(IMitarelLogger logger, IMemberService memberService)
    {
        _logger = logger;
        _memberService = memberService;
        _isWalletPassFeatureAvailable = true;
    }

    public bool IsWalletPassFeatureAvailable => _isWalletPassFeatureAvailable;

    public Task<AddToPlatformWalletResult> AddWalletPassAsync(CancellationToken cancellationToken)
    {
        return PlatformAddWalletPassAsync(cancellationToken);
    }

    private async Task<AddToPlatformWalletResult> PlatformAddWalletPassAsync(CancellationToken cancellationToken)
    {
        try
        {
            var googlePassJwt = await _memberService.GetGoogleWalletPassJwtAsync(cancellationToken);

            // A JSON-serialised string arrives wrapped in double quotes, so these are trimmed
            // before parsing. An empty response, an address that is unparsable or relative, or a
            // cancellation already requested all give Error without opening anything.
            if (googlePassJwt.Response.IsNullOrEmpty() || !Uri.TryCreate(googlePassJwt.Response.Trim('\"'), UriKind.Absolute, out var uri) || cancellationToken.IsCancellationRequested)
            {
                return AddToPlatformWalletResult.Error;
            }
            await Launcher.Default.OpenAsync(uri);
            // Success is returned once the launcher call completes; whether the pass is actually
            // saved is not observed here.
            return AddToPlatformWalletResult.Success;
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
            return AddToPlatformWalletResult.Error;
        }
    }
}
