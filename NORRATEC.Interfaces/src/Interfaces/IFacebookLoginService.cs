using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces;

/// <summary>
/// Signs the member in with Facebook and logs them in to the API with the Facebook token.
/// </summary>
public interface IFacebookLoginService
{
    Task<bool> CanSignInAsync(CancellationToken cancellationToken);

    bool IsSignedIn();

    void SignOut();

    Task<FacebookLoginResult> SignInAsync(CancellationToken cancellationToken);
}
