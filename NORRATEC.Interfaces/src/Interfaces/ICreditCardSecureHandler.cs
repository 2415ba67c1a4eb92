using System.Threading;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces;

/// <summary>
/// Takes the user through the card issuer's security check (3-D Secure) at the given address.
/// </summary>
public interface ICreditCardSecureHandler
{
    Task HandleAsync(string url, CancellationToken cancellationToken);
}
