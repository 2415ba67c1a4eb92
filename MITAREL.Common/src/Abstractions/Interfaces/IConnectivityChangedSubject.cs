using MITAREL.Common.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace MITAREL.Common.Abstractions.Interfaces;

/// <summary>
/// Holds the device's current network access and tells observers when it changes.
/// </summary>
public interface IConnectivityChangedSubject : IMitarelBehaviorSubject<MitarelNetworkAccess>
{
}
