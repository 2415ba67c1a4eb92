/*
 * Makes each pushed collection an append: its items are published after the current ones, and only
 * the new items are added to the cache.
 */
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace MITAREL.PersistentStorage.Rx.Subjects;

public abstract class AggregatedCollectionCachedSubject<T, TCacheable>(
	ICacheService cacheService,
	ClearCacheReason clearCacheReason)
	: CollectionCachedSubject<T, TCacheable>(cacheService, clearCacheReason)
	where TCacheable : class, ICacheableItem
{
	public override void OnNext(IReadOnlyCollection<T> value)
	{
		if (value is null)
		{
			base.OnNext(value!);
			return;
		}

		var result = Value.Concat(value).ToList();
		_cacheService.Add(value.Select(ConvertModelToCachedData));
		// Publishes directly instead of through the base OnNext, so existing items are neither
		// disposed nor removed from the cache.
		SynchronizedOnNext(result);
	}
}
