using System.Threading.Tasks;

namespace NORRATEC.Interfaces;

public interface ISignWithAppleService
{
    bool IsSignWithAppleAvailable { get; }

    /// <summary>
    /// True when the user signed in with Apple and the app's session was started.
    /// </summary>
    Task<bool> SignWithAppleAsync();
}
