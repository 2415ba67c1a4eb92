namespace MITAREL.Common.Abstractions.Enums;

/// <summary>
/// How far the device's network reaches.
/// </summary>
public enum MitarelNetworkAccess
{
    Unknown = 0,
    None,
    Local,
    Constrained,
    Internet,
}
