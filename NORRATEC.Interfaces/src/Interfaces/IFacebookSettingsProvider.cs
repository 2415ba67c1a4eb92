using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces;

/// <summary>
/// The brand's Facebook app, as the API's app settings name it.
/// </summary>
public interface IFacebookSettingsProvider
{
    /// <summary>
    /// Null when the settings cannot be read or name no Facebook app.
    /// </summary>
    Task<FacebookSettings?> GetSettingsAsync(CancellationToken cancellationToken);
}
