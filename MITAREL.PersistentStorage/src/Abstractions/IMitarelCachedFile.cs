namespace MITAREL.PersistentStorage.Abstractions;

/// <summary>
/// A downloaded file kept in the cache, keyed by its address. It stays usable once expired, but
/// then should be downloaded again.
/// </summary>
public interface IMitarelCachedFile
{
    Uri Url { get; }

    DateTime CachedAt { get; }

    bool IsExpired { get; }

    /// <summary>
    /// Set while a new copy is being downloaded, so only one download runs at a time.
    /// </summary>
    bool IsDownloading { get; set; }

    Stream OpenRead();

    /// <summary>
    /// Takes the content and cache time of another copy of the same file.
    /// </summary>
    void UpdateData(IMitarelCachedFile other);
}
