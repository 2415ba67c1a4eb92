/*
 * Exposes whether the device can reach the internet; the connection helper reads it.
 */
namespace MITAREL.Common.Abstractions.Interfaces;

public interface IDeviceHelper
{
    /// <summary>
    /// DeviceHelper also answers true for a constrained connection.
    /// </summary>
    bool HasInternet { get; }
}
