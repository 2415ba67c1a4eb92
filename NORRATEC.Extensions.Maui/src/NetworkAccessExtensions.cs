using System;
using MITAREL.Common.Abstractions.Enums;

namespace NORRATEC.Extensions.Maui;

public static class NetworkAccessExtensions
{
    /// <summary>
    /// Converts <see cref="Microsoft.Maui.Networking.NetworkAccess"/> values to <see cref="MitarelNetworkAccess"/> values.
    /// </summary>
    /// <param name="networkAccess">Network access value to parse.</param>
    /// <returns>Returns a parsed <see cref="MitarelNetworkAccess"/> value based on the provided <paramref name="networkAccess"/> value.</returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static MitarelNetworkAccess ToMitarelNetworkAccess(this Microsoft.Maui.Networking.NetworkAccess networkAccess)
    {
        // Each value is matched by name, so ConstrainedInternet becomes Constrained. A value not
        // listed here throws instead of falling back to Unknown.
        return networkAccess switch
        {
            Microsoft.Maui.Networking.NetworkAccess.Unknown => MitarelNetworkAccess.Unknown,
            Microsoft.Maui.Networking.NetworkAccess.None => MitarelNetworkAccess.None,
            Microsoft.Maui.Networking.NetworkAccess.Local => MitarelNetworkAccess.Local,
            Microsoft.Maui.Networking.NetworkAccess.ConstrainedInternet => MitarelNetworkAccess.Constrained,
            Microsoft.Maui.Networking.NetworkAccess.Internet => MitarelNetworkAccess.Internet,
            _ => throw new ArgumentOutOfRangeException(
                paramName: nameof(networkAccess),
                message: $"{networkAccess} is not supported."
            )
        };
    }
}
