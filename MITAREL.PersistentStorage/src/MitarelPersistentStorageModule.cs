using MITAREL.PersistentStorage.Abstractions;
using StrongInject;

namespace MITAREL.PersistentStorage;

/// <summary>
/// Registers the one cache service of the app.
/// </summary>
[Register(typeof(CacheService), Scope.SingleInstance, typeof(ICacheService))]
public class MitarelPersistentStorageModule
{
}
