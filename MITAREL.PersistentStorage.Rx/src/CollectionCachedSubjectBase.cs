/*
 * Keeps the published collection and the cache in step. A non-empty push disposes the disposable
 * items of the old collection, replaces the stored items with the converted new ones, then
 * publishes. The default value is an empty read-only list.
 */
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace MITAREL.PersistentStorage.Rx.Subjects;

public abstract class CollectionCachedSubjectBase<T, TCacheable>(
	ICacheService cacheService,
	ClearCacheReason clearCacheReason)
	: CachedSubjectBase<IReadOnlyCollection<T>, T, TCacheable>(cacheService, clearCacheReason,
		defaultValue: new List<T>().AsReadOnly())
	where TCacheable : class, ICacheableItem
{
	public override void OnNext(IReadOnlyCollection<T> value)
	{
		// An empty push onto an empty value is ignored, so there is no disposal, no cache write
		// and no notification.
		if (value != null && Value.Count == 0 && value.Count == 0)
		{
			return;
		}
		
		// A null or empty push onto a non-empty value goes to ClearCache, which resets the subject
		// to the empty default.
		if (value.IsNullOrEmpty())
		{
			ClearCache();
			return;
		}
		
		DisposeCurrentData();
		var cachedData = value.Select(ConvertModelToCachedData);
		_cacheService.ReplaceWith(cachedData);
		
		base.OnNext(value);
	}

	protected override void DisposeCurrentData()
	{
		if (Value.IsNullOrEmpty())
		{
			return;
		}
		
		var disposables = Value.OfType<IDisposable>();
		foreach (var disposable in disposables)
		{
			disposable.Dispose();
		}
	}
}
