/*
 * Names a string-to-cached-file MitarelMemoryCache, which ImageCacheService keys by URL string.
 */
using MITAREL.Agnostics.Collections.Concurrent;
using MITAREL.PersistentStorage.Abstractions;

namespace NORRATEC.Services
{
	public class ImagesMemoryCache : MitarelMemoryCache<string, IMitarelCachedFile>
	{
	}
}
