/*
 * Stores one cached file as a LiteDB document. The address string is the key, and the bytes, cache
 * time and lifetime are persisted; the address, expiry and download flag are computed or held only
 * in memory.
 */
using LiteDB;
using MITAREL.PersistentStorage.Abstractions;

namespace MITAREL.PersistentStorage.Models;

/// <summary>
/// A cached file as stored: keyed by its address, with its content and the time it was cached.
/// </summary>
public class MitarelCachedFile : IMitarelCachedFile
{
    [Obsolete("For LiteDB serialization purposes only")]
    public MitarelCachedFile()
    {
    }

    public MitarelCachedFile(Uri url, byte[] data, DateTime cachedAt, TimeSpan lifetime)
    {
        Id = url.ToString();
        Data = data;
        CachedAt = cachedAt;
        Lifetime = lifetime;
    }

    [BsonId]
    public string Id { get; set; } = string.Empty;

    public byte[] Data { get; set; } = Array.Empty<byte>();

    public DateTime CachedAt { get; set; }

    public TimeSpan Lifetime { get; set; }

    [BsonIgnore]
    public Uri Url => new(Id);

    /// <summary>
    /// Strictly past the lifetime: with seven days, a file cached eight days ago is expired.
    /// </summary>
    [BsonIgnore]
    public bool IsExpired => DateTime.UtcNow - CachedAt.ToUniversalTime() > Lifetime;

    /// <summary>
    /// Not persisted, so every loaded copy starts false.
    /// </summary>
    [BsonIgnore]
    public bool IsDownloading { get; set; }

    public Stream OpenRead() => new MemoryStream(Data, false);

    public void UpdateData(IMitarelCachedFile other)
    {
        using var stream = other.OpenRead();
        using var copy = new MemoryStream();
        stream.CopyTo(copy);

        Data = copy.ToArray();
        CachedAt = other.CachedAt;
    }
}
