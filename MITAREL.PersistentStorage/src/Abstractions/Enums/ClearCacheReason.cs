namespace MITAREL.PersistentStorage.Abstractions.Enums;

/// <summary>
/// Why caches are cleared. The reasons combine as flags: a cache is cleared when its own reason
/// shares a flag with the reasons asked for; a cache with None is never cleared that way.
/// A sign-out also clears what belongs to the signed-in member: what is kept for a login, a
/// loyalty program, a verified device, and until it expires.
/// </summary>
[Flags]
public enum ClearCacheReason
{
    None = 0,
    OnStart = 1 << 0,
    NewVersionDetected = 1 << 1,
    SignOut = 1 << 2 | LoggedIn | LoyaltyProgramChanged | NewDeviceVerification | CacheExpired,
    LoggedIn = 1 << 3,
    LoyaltyProgramChanged = 1 << 4,
    NewDeviceVerification = 1 << 5,
    PreselectedOrderTypeChanged = 1 << 6,
    ManuallyRemoved = 1 << 7,
    CacheExpired = 1 << 8,
    ExpiredFile = 1 << 9,
}
