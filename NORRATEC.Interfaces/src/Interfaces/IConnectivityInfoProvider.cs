using System.Collections.Generic;

namespace NORRATEC.Interfaces;

/// <summary>
/// The device's network connection, by name, as properties for error reports.
/// </summary>
public interface IConnectivityInfoProvider
{
    IDictionary<string, string> GetInfo();
}
