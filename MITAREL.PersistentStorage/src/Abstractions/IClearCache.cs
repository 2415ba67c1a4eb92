using MITAREL.PersistentStorage.Abstractions.Enums;

namespace MITAREL.PersistentStorage.Abstractions;

/// <summary>
/// Something holding cached data that the cache service clears for the given reason.
/// </summary>
public interface IClearCache
{
    ClearCacheReason ClearCacheReason { get; }

    void ClearCache();
}
