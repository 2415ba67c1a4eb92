/*
 * Keeps one lazily created semaphore per key, each allowing a single holder, so callers sharing a
 * key take turns.
 */
using System.Collections.Concurrent;
using System.Threading;
using ApiService.Common.Interfaces;

namespace ApiService.Common.Services
{
    public class ServiceAssignmentSemaphoreProvider : IServiceAssignmentSemaphoreProvider
    {
        private readonly ConcurrentDictionary<string, SemaphoreSlim> _serviceAssignmentSemaphoresDictionary;

        public ServiceAssignmentSemaphoreProvider()
        {
            _serviceAssignmentSemaphoresDictionary = new ConcurrentDictionary<string, SemaphoreSlim>();
        }

        public SemaphoreSlim GetSemaphore(string key)
        {
            // Under a race GetOrAdd may run the factory more than once, but only one semaphore is
            // stored and returned for a key.
            return _serviceAssignmentSemaphoresDictionary.GetOrAdd(key, _ => new SemaphoreSlim(1, 1));
        }
    }
}
