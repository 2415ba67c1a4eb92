/*
 * Hands out one SemaphoreSlim(1, 1) per URL string, so callers can serialise work on the same URL.
 * Entries are never removed.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace NORRATEC.Services
{
	public class UrlSemaphoreProvider
	{
		private readonly ConcurrentDictionary<string, SemaphoreSlim> _semaphores;

		public UrlSemaphoreProvider()
		{
			_semaphores = new ConcurrentDictionary<string, SemaphoreSlim>();
		}

		public SemaphoreSlim GetSemaphore(Uri url)
		{
			return _semaphores.GetOrAdd(url.ToString(), new SemaphoreSlim(1, 1));
		}
	}
}
