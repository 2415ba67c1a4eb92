/*
 * Ties a behavior subject's current value to stored items of type TCacheable. Initialize loads
 * stored data through RetrieveFromCache. ClearCache disposes the current data, deletes every
 * stored TCacheable item and resets to the default value. Subclasses supply the loading, the
 * disposal and the conversion in both directions between model and stored form.
 */
using System.Linq.Expressions;
using StrongInject;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace MITAREL.PersistentStorage.Rx.Subjects;

public abstract class CachedSubjectBase<TData, T, TCacheable>(ICacheService cacheService,
	ClearCacheReason clearCacheReason, TData defaultValue = default)
	: MitarelBehaviorSubject<TData>(defaultValue),
		IClearCache,
		IRequiresInitialization
	where TCacheable : class, ICacheableItem
{
	protected readonly ICacheService _cacheService = cacheService;
	
	protected abstract void RetrieveFromCache();

	public ClearCacheReason ClearCacheReason { get; } = clearCacheReason;

	public virtual void Initialize()
	{
		RetrieveFromCache();
	}

	public void ClearCache()
	{
		// Already at default means nothing to dispose, but stored items may still exist.
		if (ValueIsEqualTo(_defaultValue))
		{
			_cacheService.Delete<TCacheable>();
			return;
		}
		
		// Disposal runs before the reset, while the items being dropped are still the current
		// Value.
		DisposeCurrentData();
		_cacheService.Delete<TCacheable>();
		SynchronizedOnNext(_defaultValue);
	}

	protected abstract void DisposeCurrentData();
	protected abstract TCacheable ConvertModelToCachedData(T data);
	protected abstract T ConvertCachedDataToModel(TCacheable cachedData);
}
