/*
 * Drives NorratecApplicationBase through its start, sleep and resume hooks, using a proxy that
 * records cache clearing and a lifecycle subject. The constructor installs an in-memory
 * Preferences store and initializes the service provider with an empty container, so each test
 * starts with no stored app version. The tests check which ClearCacheReason flags each start
 * passes, and the order of lifecycle states published.
 */
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using MITAREL.Common.Subjects;
using MITAREL.Core.Utilities;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using MITAREL.Logging;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;
using NORRATEC.Maui;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Subjects;
using StrongInject;

namespace Tests.NORRATEC.Maui;

[RegisterModule(typeof(MitarelDependencyInjectionModule))]
public partial class EmptyAppContainer : IContainer<IMitarelServiceContainer>
{
}

// Applications made here become Application.Current: one at a time with the other tests that set it.
[Collection(nameof(Application.Current))]
public class ApplicationBaseTests
{
    /// <summary>
    /// Ignores sharedName; Get casts the stored object to T, so reading a key with a type other
    /// than the one stored throws InvalidCastException.
    /// </summary>
    private sealed class MemoryPreferences : IPreferences
    {
        private readonly Dictionary<string, object?> _values = new();
        public bool ContainsKey(string key, string? sharedName = null) => _values.ContainsKey(key);
        public void Remove(string key, string? sharedName = null) => _values.Remove(key);
        public void Clear(string? sharedName = null) => _values.Clear();
        public void Set<T>(string key, T value, string? sharedName = null) => _values[key] = value;
        public T Get<T>(string key, T defaultValue, string? sharedName = null) => _values.TryGetValue(key, out var value) ? (T)value! : defaultValue;
    }

    private sealed class Connectivity : ConnectivityChangedSubject;

    /// <summary>
    /// The version is settable, so a test can simulate an upgrade between two starts. Start, Sleep
    /// and Resume expose the protected lifecycle hooks.
    /// </summary>
    private sealed class App(string version, ICacheService cacheService, ApplicationLifecycleSubject lifecycle)
        : NorratecApplicationBase(new AsyncHelper(), new Connectivity(), null!, null!, cacheService, null!, new MitarelLogger(), lifecycle)
    {
        public string Version { get; set; } = version;

        protected override string AppVersion => Version;

        protected override void ComponentInitialization()
        {
        }

        public void Start() => OnStart();

        public void Sleep() => OnSleep();

        public void Resume() => OnResume();
    }

    /// <summary>
    /// Every call made on the ICacheService proxy lands in Invoke, which records the first argument
    /// as a ClearCacheReason; it therefore suits only calls whose first argument is that enum.
    /// </summary>
    public class CacheService : DispatchProxy
    {
        public List<ClearCacheReason> Cleared { get; } = [];

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        {
            Cleared.Add((ClearCacheReason)args![0]!);
            return null;
        }
    }

    public ApplicationBaseTests()
    {
        // The default Preferences implementation is replaced through reflection with an empty
        // in-memory store. xUnit creates a new class instance for each test, so no stored version
        // carries over from an earlier test.
        typeof(Preferences).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!
            .Invoke(null, [new MemoryPreferences()]);
        MitarelServiceProvider.Initialize<EmptyAppContainer>();
    }

    [Fact]
    public void Every_start_clears_the_start_caches_and_a_new_version_all_of_them()
    {
        var cacheService = DispatchProxy.Create<ICacheService, CacheService>();
        var cleared = ((CacheService)cacheService).Cleared;
        var app = new App("1.0", cacheService, new ApplicationLifecycleSubject());

        app.Start();
        app.Start();
        app.Version = "1.1";
        app.Start();

        // First start: no version is stored, so OnStart and NewVersionDetected. Second start at
        // 1.0: OnStart only. Third start at 1.1: the version differs, so both flags again.
        Assert.Equal([
            ClearCacheReason.OnStart | ClearCacheReason.NewVersionDetected,
            ClearCacheReason.OnStart,
            ClearCacheReason.OnStart | ClearCacheReason.NewVersionDetected], cleared);
    }

    [Fact]
    public void The_lifecycle_subject_follows_start_sleep_and_resume()
    {
        var lifecycle = new ApplicationLifecycleSubject();
        var states = new List<ApplicationLifecycle>();
        lifecycle.Subscribe(states.Add);
        var app = new App("1.0", DispatchProxy.Create<ICacheService, CacheService>(), lifecycle);

        app.Start();
        app.Sleep();
        app.Resume();

        // None arrives before Start is called, ahead of the three states the hooks publish.
        Assert.Equal([ApplicationLifecycle.None, ApplicationLifecycle.Started, ApplicationLifecycle.Sleep, ApplicationLifecycle.Resumed], states);
    }
}
