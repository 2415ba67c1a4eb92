using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace MITAREL.Common.Subjects;

/// <summary>
/// Base of the platform's connectivity subject: the access is unknown until the platform reports
/// it.
/// </summary>
public abstract class ConnectivityChangedSubject : MitarelBehaviorSubject<MitarelNetworkAccess>, IConnectivityChangedSubject
{
    protected ConnectivityChangedSubject() : base(MitarelNetworkAccess.Unknown)
    {
    }
}
