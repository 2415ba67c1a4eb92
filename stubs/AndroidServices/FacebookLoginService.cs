// Stand-in for the Android implementation of IFacebookLoginService (NORRATEC.Services.Maui's FacebookLoginService, Facebook's login): no Facebook on this machine, so every sign-in ends cancelled and nobody is signed in.
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;

namespace AndroidServices;

public class FacebookLoginService : IFacebookLoginService
{
    private readonly IFacebookSettingsProvider _facebookSettingsProvider;

    public FacebookLoginService(IFacebookSettingsProvider facebookSettingsProvider)
    {
        _facebookSettingsProvider = facebookSettingsProvider;
    }

    /// <summary>
    /// As on Android: sign-in is offered when the brand names a Facebook app.
    /// </summary>
    public async Task<bool> CanSignInAsync(CancellationToken cancellationToken)
    {
        var facebookSettings = await _facebookSettingsProvider.GetSettingsAsync(cancellationToken);
        return facebookSettings?.AppId != null;
    }

    public bool IsSignedIn() => false;

    public void SignOut()
    {
        // Nobody is signed in with Facebook here.
    }

    public Task<FacebookLoginResult> SignInAsync(CancellationToken cancellationToken)
        => Task.FromResult(new FacebookLoginResult(NorratecFacebookActionStatus.Canceled));
}
