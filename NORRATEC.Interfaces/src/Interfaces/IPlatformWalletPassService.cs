using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces;

/// <summary>
/// Adds the member card to the phone's wallet.
/// </summary>
public interface IPlatformWalletPassService
{
    bool IsWalletPassFeatureAvailable { get; }

    Task<AddToPlatformWalletResult> AddWalletPassAsync(CancellationToken cancellationToken);
}
