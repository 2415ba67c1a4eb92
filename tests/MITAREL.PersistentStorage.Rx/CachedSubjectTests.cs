/*
 * Tests of the cached subjects over a real CacheService in a temporary folder. A single-value
 * subject and a collection subject map strings to CachedName records. A new subject shows its
 * cached value only after Initialize. A null or empty value clears the stored records. ClearCache
 * deletes them even on a subject that still holds its default. Each test instance gets its own
 * folder, which Dispose deletes.
 */
using MITAREL.PersistentStorage;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using MITAREL.PersistentStorage.Rx.Subjects;

namespace Tests.MITAREL.PersistentStorage.Rx;

public sealed class CachedSubjectTests : IDisposable
{
    public class CachedName : CacheableItem
    {
        public string Name { get; set; } = string.Empty;
    }

    /// <summary>
    /// Both subjects convert a string to a CachedName and back and pass ClearCacheReason.SignOut to
    /// their base.
    /// </summary>
    private sealed class NameSubject(ICacheService cacheService)
        : SingleCachedSubject<string, CachedName>(cacheService, ClearCacheReason.SignOut)
    {
        protected override CachedName ConvertModelToCachedData(string data) => new() { Name = data };

        protected override string ConvertCachedDataToModel(CachedName cachedData) => cachedData.Name;
    }

    private sealed class NamesSubject(ICacheService cacheService)
        : CollectionCachedSubject<string, CachedName>(cacheService, ClearCacheReason.SignOut)
    {
        protected override CachedName ConvertModelToCachedData(string data) => new() { Name = data };

        protected override string ConvertCachedDataToModel(CachedName cachedData) => cachedData.Name;
    }

    /// <summary>
    /// A new GUID per test instance keeps the database files of the tests apart.
    /// </summary>
    private readonly string _directory = Path.Combine(Path.GetTempPath(), "mitarel-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The cache has no IClearCache participants, and its file lifetime is one day.
    /// </summary>
    private CacheService CreateService() => new(Path.Combine(_directory, "cache.db"), Array.Empty<IClearCache>, TimeSpan.FromDays(1));

    public void Dispose()
    {
        if (Directory.Exists(_directory))
        {
            Directory.Delete(_directory, true);
        }
    }

    [Fact]
    public void A_new_subject_takes_its_value_from_the_cache_and_null_clears_it()
    {
        using var cache = CreateService();
        // The first subject only writes "Ada" to the cache. A second subject reads it back.
        new NameSubject(cache).OnNext("Ada");

        var restored = new NameSubject(cache);
        // Until Initialize runs, the new subject holds no value even though the cache has one.
        Assert.Null(restored.Value);
        restored.Initialize();
        Assert.Equal("Ada", restored.Value);

        // Sending null removes the stored record instead of saving an empty one.
        restored.OnNext(null!);
        Assert.Null(cache.FirstOrDefault<CachedName>());
    }

    [Fact]
    public void Collection_subject_replays_the_cached_list_and_clears_on_empty()
    {
        using var cache = CreateService();
        new NamesSubject(cache).OnNext(new[] { "a", "b" });

        var restored = new NamesSubject(cache);
        restored.Initialize();
        var seen = new List<IReadOnlyCollection<string>>();
        using var subscription = restored.Subscribe(seen.Add);

        // After Initialize, a new subscriber gets the cached list once, as a single emission.
        Assert.Equal(new[] { "a", "b" }, seen.Single());

        // An empty list clears both the stored records and the subject's value.
        restored.OnNext(Array.Empty<string>());
        Assert.Empty(cache.Get<CachedName>());
        Assert.Empty(restored.Value);
    }

    [Fact]
    public void Clearing_a_subject_that_still_holds_its_default_deletes_the_stored_items()
    {
        using var cache = CreateService();
        new NameSubject(cache).OnNext("Ada");

        // This subject was never initialized, yet ClearCache still removes what the earlier
        // subject stored.
        new NameSubject(cache).ClearCache();

        Assert.Null(cache.FirstOrDefault<CachedName>());
    }
}
