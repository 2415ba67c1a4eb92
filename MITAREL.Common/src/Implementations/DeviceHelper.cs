using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Abstractions.Interfaces;

namespace MITAREL.Common.Implementations;

/// <summary>
/// Answers from the connectivity the platform last reported: a constrained connection (such as a
/// captive portal) still counts as internet.
/// </summary>
public class DeviceHelper : IDeviceHelper
{
    private readonly IConnectivityChangedSubject _connectivityChangedSubject;

    public DeviceHelper(IConnectivityChangedSubject connectivityChangedSubject)
    {
        _connectivityChangedSubject = connectivityChangedSubject;
    }

    public bool HasInternet => _connectivityChangedSubject.Value is MitarelNetworkAccess.Internet or MitarelNetworkAccess.Constrained;
}
