/*
 * Implements ISolbeLioSignWithAppleService on BaseService; SignInWithAppleAsync awaits
 * PlatformSignInWithAppleAsync and returns its result.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.Maui.CoreModule.Services;

public sealed class SolbeLioMauiSignWithAppleService : BaseService, ISolbeLioSignWithAppleService
{
    /// <summary>
    /// This get-only property is not assigned in the constructor, so it keeps the default false.
    /// </summary>
    public bool IsSignWithAppleAvailable { get; }

    public async Task<bool> SignInWithAppleAsync()
    {
        return await PlatformSignInWithAppleAsync();
    }

    /// <summary>
    /// The constructor only passes the logger, connection helper and request handler to
    /// BaseService.
    /// </summary>
    public SolbeLioMauiSignWithAppleService(IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler) : base(logger, internetConnectionHelper, requestHandler)
    {
    }

    public Task<bool> PlatformSignInWithAppleAsync()
    {
        throw new NotImplementedException();
    }
}
