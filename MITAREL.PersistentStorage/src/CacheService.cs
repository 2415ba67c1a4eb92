/*
 * Persists typed records and downloaded files in one LiteDB database. Each record type has a
 * collection named after it, and files share one collection keyed by their address string. Record
 * reads load whole collections and filter in memory, and ReplaceWith swaps a type's records inside
 * a transaction. ClearCache asks the factory for its IClearCache instances on every call and
 * clears those with a matching reason.
 */
using MITAREL.Agnostics.Extensions;
using LiteDB;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Models;

namespace MITAREL.PersistentStorage;

/// <summary>
/// The cache kept in one LiteDB file in the app's local data folder: one collection per record
/// type, and one collection of downloaded files that expire after FileLifetime.
/// </summary>
public sealed class CacheService : ICacheService, IDisposable
{
    public static readonly TimeSpan FileLifetime = TimeSpan.FromDays(7);

    private const string DatabaseFileName = "mitarel_cache.db";
    private const string FilesCollectionName = "MitarelCachedFiles";

    private readonly LiteDatabase _database;
    private readonly Func<IClearCache[]> _clearCaches;
    private readonly TimeSpan _fileLifetime;

    /// <summary>
    /// The caches to clear are asked for only when clearing, since they themselves depend on this
    /// service.
    /// </summary>
    public CacheService(Func<IClearCache[]> clearCaches)
        : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolderOption.Create), DatabaseFileName), clearCaches, FileLifetime)
    {
    }

    internal CacheService(string databasePath, Func<IClearCache[]> clearCaches, TimeSpan fileLifetime)
    {
        // GetFullPath lets a bare file name resolve against the current directory, so a folder
        // name comes back and the folder exists before LiteDB opens the file.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(databasePath))!);
        _database = new LiteDatabase(new ConnectionString { Filename = databasePath, Connection = ConnectionType.Shared });
        _clearCaches = clearCaches;
        _fileLifetime = fileLifetime;
    }

    public IEnumerable<T> Get<T>(Func<T, bool>? predicate = null) where T : class, ICacheableItem
    {
        // A Func cannot become a LiteDB query, so every record is read and filtered in memory;
        // both branches return a list.
        var items = Collection<T>().FindAll().ToList();
        return predicate is null ? items : items.Where(predicate).ToList();
    }

    public T? FirstOrDefault<T>() where T : class, ICacheableItem => Collection<T>().FindAll().FirstOrDefault();

    public void Add<T>(T item) where T : class, ICacheableItem => Collection<T>().Insert(item);

    public void Add<T>(IEnumerable<T> items) where T : class, ICacheableItem => Collection<T>().InsertBulk(items.ToList());

    public void Update<T>(T item) where T : class, ICacheableItem => Collection<T>().Update(item);

    public void Delete<T>(Func<T, bool>? predicate = null) where T : class, ICacheableItem
    {
        var collection = Collection<T>();
        if (predicate is null)
        {
            collection.DeleteAll();
            return;
        }

        foreach (var item in collection.FindAll().Where(predicate).ToList())
        {
            // Each match is mapped back to a BSON document to read its _id; the matches are listed
            // first so deleting does not change the collection while it is being read.
            collection.Delete(_database.Mapper.ToDocument(item)["_id"]);
        }
    }

    public void ReplaceWith<T>(T item) where T : class, ICacheableItem => ReplaceWith(item.Yield());

    public void ReplaceWith<T>(IEnumerable<T> items) where T : class, ICacheableItem
    {
        // Listed before the transaction, so a lazy source is enumerated once and before the old
        // records are deleted.
        var newItems = items.ToList();
        _database.BeginTrans();
        try
        {
            var collection = Collection<T>();
            collection.DeleteAll();
            collection.InsertBulk(newItems);
            _database.Commit();
        }
        catch
        {
            // Also undoes the DeleteAll, so a failed insert keeps the old records.
            _database.Rollback();
            throw;
        }
    }

    public void ClearCache(ClearCacheReason reasons)
    {
        // Any shared bit matches: a cache with reasons A|B is cleared for A, B or A|C, but not for
        // C.
        foreach (var cache in _clearCaches().Where(cache => (cache.ClearCacheReason & reasons) != ClearCacheReason.None))
        {
            cache.ClearCache();
        }
    }

    public IMitarelCachedFile? GetCachedFile(Uri url) => Files().FindById(url.ToString());

    public IMitarelCachedFile CacheFile(Uri url, Stream data)
    {
        using var copy = new MemoryStream();
        // Read from the stream's current position to its end; Upsert overwrites any file stored
        // under the same address.
        data.CopyTo(copy);

        var file = new MitarelCachedFile(url, copy.ToArray(), DateTime.UtcNow, _fileLifetime);
        Files().Upsert(file);
        return file;
    }

    public void UpdateFile(IMitarelCachedFile file)
    {
        // Another implementation is copied with this service's lifetime but keeps the file's own
        // CachedAt.
        var stored = file as MitarelCachedFile ?? CopyOf(file);
        Files().Upsert(stored);
    }

    /// <summary>
    /// Each file expires after the lifetime it was cached with.
    /// </summary>
    public void DeleteExpiredFiles()
    {
        var files = Files();
        // Listed first so deleting does not change the collection while it is being read.
        foreach (var expired in files.FindAll().Where(file => file.IsExpired).ToList())
        {
            files.Delete(expired.Id);
        }
    }

    public void Dispose() => _database.Dispose();

    /// <summary>
    /// Keyed by the simple type name, so renaming a record type leaves its old records in a
    /// collection that is no longer read.
    /// </summary>
    private ILiteCollection<T> Collection<T>() => _database.GetCollection<T>(typeof(T).Name);

    private ILiteCollection<MitarelCachedFile> Files() => _database.GetCollection<MitarelCachedFile>(FilesCollectionName);

    private MitarelCachedFile CopyOf(IMitarelCachedFile file)
    {
        using var stream = file.OpenRead();
        using var copy = new MemoryStream();
        stream.CopyTo(copy);
        return new MitarelCachedFile(file.Url, copy.ToArray(), file.CachedAt, _fileLifetime);
    }
}
