/*
 * Caches one value. A changed push disposes the old value if it is disposable, replaces the stored
 * item with the converted new one, then publishes. A null push clears the cache and resets to the
 * default.
 */
using System.Linq.Expressions;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace MITAREL.PersistentStorage.Rx.Subjects;

public abstract class SingleCachedSubject<T, TCacheable>(ICacheService cacheService,
	ClearCacheReason clearCacheReason, T defaultValue = default)
	: CachedSubjectBase<T, T, TCacheable>(cacheService, clearCacheReason, defaultValue)
	where TCacheable : class, ICacheableItem
{
	public override void OnNext(T value)
	{
		// An equal push is skipped, so the live value is not disposed and then republished.
		if (ValueIsEqualTo(value))
		{
			return;
		}

		if (value == null)
		{
			ClearCache();
			return;
		}

		DisposeCurrentData();
		
		var cachedData = ConvertModelToCachedData(value);
		_cacheService.ReplaceWith(cachedData);
		base.OnNext(value);
	}

	protected override void RetrieveFromCache()
	{
		if (!ValueIsEqualTo(_defaultValue))
		{
			return;
		}

		var cachedValue = _cacheService.FirstOrDefault<TCacheable>();
		if (cachedValue == null)
		{
			// With nothing stored, this push changes nothing, because OnNext returns early when
			// Value already equals the default.
			OnNext(_defaultValue);
			return;
		}
		
		var convertedValue = ConvertCachedDataToModel(cachedValue);
		// Loaded data is published directly rather than through OnNext, so the item just read is
		// not written back to the cache.
		SynchronizedOnNext(convertedValue);
	}

	protected override void DisposeCurrentData()
	{
		if (Value == null)
		{
			return;
		}

		if (Value is IDisposable disposable)
		{
			disposable.Dispose();
		}
	}
}
