using MITAREL.PersistentStorage.Abstractions.Enums;

namespace MITAREL.PersistentStorage.Abstractions;

/// <summary>
/// Stores records (one collection per record type) and downloaded files on the device.
/// </summary>
public interface ICacheService
{
    IEnumerable<T> Get<T>(Func<T, bool>? predicate = null) where T : class, ICacheableItem;

    T? FirstOrDefault<T>() where T : class, ICacheableItem;

    void Add<T>(T item) where T : class, ICacheableItem;

    void Add<T>(IEnumerable<T> items) where T : class, ICacheableItem;

    void Update<T>(T item) where T : class, ICacheableItem;

    /// <summary>
    /// Deletes the records that match, or all records of the type without a predicate.
    /// </summary>
    void Delete<T>(Func<T, bool>? predicate = null) where T : class, ICacheableItem;

    /// <summary>
    /// Deletes every record of the type and stores the given one in their place.
    /// </summary>
    void ReplaceWith<T>(T item) where T : class, ICacheableItem;

    void ReplaceWith<T>(IEnumerable<T> items) where T : class, ICacheableItem;

    /// <summary>
    /// Clears every cache whose own reason shares a flag with the given reasons.
    /// </summary>
    void ClearCache(ClearCacheReason reasons);

    IMitarelCachedFile? GetCachedFile(Uri url);

    /// <summary>
    /// Stores the content of the stream as the file of the address, replacing an older copy.
    /// </summary>
    IMitarelCachedFile CacheFile(Uri url, Stream data);

    void UpdateFile(IMitarelCachedFile file);

    void DeleteExpiredFiles();
}
