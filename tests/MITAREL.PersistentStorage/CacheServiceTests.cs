/*
 * Tests of CacheService on a database file in a temporary folder. They cover storing, replacing
 * and deleting records by type, and cached files that expire after the lifetime in force when they
 * were cached. They also check that ClearCache calls only the IClearCache participants whose
 * reason flags overlap the requested ones. Each service gets its participants through a factory,
 * and Dispose removes the folder after each test.
 */
using System.Text;
using MITAREL.PersistentStorage;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace Tests.MITAREL.PersistentStorage;

public sealed class CacheServiceTests : IDisposable
{
    public class CachedNote : CacheableItem
    {
        public string Text { get; set; } = string.Empty;
    }

    /// <summary>
    /// The helper counts its ClearCache calls so a test can see which participants were cleared.
    /// </summary>
    private sealed class ClearableCache(ClearCacheReason reason) : IClearCache
    {
        public int Cleared { get; private set; }

        public ClearCacheReason ClearCacheReason { get; } = reason;

        public void ClearCache() => Cleared++;
    }

    private readonly string _directory = Path.Combine(Path.GetTempPath(), "mitarel-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Each call builds a service over the same database path, so a later service sees what an
    /// earlier one stored.
    /// </summary>
    private CacheService CreateService(TimeSpan fileLifetime, params IClearCache[] caches)
        => new(Path.Combine(_directory, "cache.db"), () => caches, fileLifetime);

    public void Dispose()
    {
        if (Directory.Exists(_directory))
        {
            Directory.Delete(_directory, true);
        }
    }

    [Fact]
    public void Records_are_stored_replaced_and_deleted_by_type()
    {
        using var service = CreateService(TimeSpan.FromDays(1));
        service.Add(new[] { new CachedNote { Text = "a" }, new CachedNote { Text = "b" } });

        // The predicate deletes only the matching note, leaving "b".
        service.Delete<CachedNote>(note => note.Text == "a");
        Assert.Equal(new[] { "b" }, service.Get<CachedNote>().Select(note => note.Text));

        // ReplaceWith drops every stored note and keeps only "c".
        service.ReplaceWith(new CachedNote { Text = "c" });
        Assert.Equal("c", service.FirstOrDefault<CachedNote>()!.Text);
        Assert.Single(service.Get<CachedNote>());

        // Without a predicate, Delete removes every record of the type.
        service.Delete<CachedNote>();
        Assert.Null(service.FirstOrDefault<CachedNote>());
    }

    [Fact]
    public void Cached_files_expire_after_their_lifetime_and_only_expired_ones_are_deleted()
    {
        var fresh = new Uri("https://images.example/fresh.png");
        var old = new Uri("https://images.example/old.png");

        // The first service caches "old" with a 1 ms lifetime and is disposed before the second
        // opens.
        using (var expiring = CreateService(TimeSpan.FromMilliseconds(1)))
        {
            expiring.CacheFile(old, new MemoryStream(Encoding.UTF8.GetBytes("old")));
        }

        // Sleeping 20 ms is longer than that lifetime, so "old" has expired by now.
        Thread.Sleep(20);
        using var service = CreateService(TimeSpan.FromDays(1));
        var cachedFresh = service.CacheFile(fresh, new MemoryStream(Encoding.UTF8.GetBytes("fresh")));

        Assert.False(cachedFresh.IsExpired);
        // The second service has a one-day lifetime, yet "old" stays expired: the expiry was fixed
        // when the file was cached.
        Assert.True(service.GetCachedFile(old)!.IsExpired);

        // Only the expired file is removed, and the fresh one can still be read back as "fresh".
        service.DeleteExpiredFiles();

        Assert.Null(service.GetCachedFile(old));
        using var reader = new StreamReader(service.GetCachedFile(fresh)!.OpenRead());
        Assert.Equal("fresh", reader.ReadToEnd());
    }

    [Fact]
    public void ClearCache_clears_only_caches_sharing_a_reason()
    {
        // SignOut clears the first participant, which has SignOut among its flags.
        // OnStart|NewVersionDetected clears the second. None overlaps neither call.
        var onSignOut = new ClearableCache(ClearCacheReason.SignOut | ClearCacheReason.LoggedIn);
        var onStart = new ClearableCache(ClearCacheReason.OnStart);
        var never = new ClearableCache(ClearCacheReason.None);
        using var service = CreateService(TimeSpan.FromDays(1), onSignOut, onStart, never);

        service.ClearCache(ClearCacheReason.SignOut);
        service.ClearCache(ClearCacheReason.OnStart | ClearCacheReason.NewVersionDetected);

        Assert.Equal(1, onSignOut.Cleared);
        Assert.Equal(1, onStart.Cleared);
        Assert.Equal(0, never.Cleared);
    }
}
