/*
 * On initialization, fills an empty collection subject from the cache. Each stored item is
 * converted back to a model, and the non-null results are published.
 */
using System.Linq.Expressions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Extensions;
using MITAREL.PersistentStorage.Abstractions;
using MITAREL.PersistentStorage.Abstractions.Enums;

namespace MITAREL.PersistentStorage.Rx.Subjects;

public abstract class CollectionCachedSubject<T, TCacheable>(ICacheService cacheService,
	ClearCacheReason clearCacheReason)
	: CollectionCachedSubjectBase<T, TCacheable>(cacheService, clearCacheReason)
	where TCacheable : class, ICacheableItem
{
	protected override void RetrieveFromCache()
	{
		// A non-empty current value takes precedence, so loading does not overwrite items that
		// were already pushed.
		if (!Value.IsNullOrEmpty())
		{
			return;
		}

		var cachedList = _cacheService.Get<TCacheable>().ToList();
		if (!cachedList.Any())
		{
			return;
		}

		var converterList = cachedList.ConvertAll(ConvertCachedDataToModel);
		// Null conversions are dropped; if every item converted to null, nothing is published and
		// the empty default stays.
		var convertedList = converterList.Where(cached => cached != null).ToReadOnlyList();
		if (!convertedList.Any())
		{
			return;
		}

		SynchronizedOnNext(convertedList);
	}
}
